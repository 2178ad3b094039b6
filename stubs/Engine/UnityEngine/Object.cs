// Stand-in for the Unity engine's UnityEngine.Object: names, destroyed-means-null equality,
// Destroy at the end of the frame and Instantiate as a deep copy of a GameObject hierarchy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		[NonSerialized] internal bool destroyed;
		string _name = "";

		public virtual string name { get { return _name; } set { _name = value; } }

		static bool IsNull(Object o) { return o is null || o.destroyed; }

		public static bool operator ==(Object a, Object b) { return IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return base.Equals(o); }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		/// <summary>Destroys a GameObject (with its children) or a component at the end of the current frame.</summary>
		public static void Destroy(Object obj)
		{
			if (!IsNull(obj))
				EngineHost.pendingDestroy.Add(obj);
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			return Instantiate(original, null);
		}

		/// <summary>Copies a GameObject (or a component's GameObject) with its children and its components'
		/// serialized fields; references into the copied hierarchy point at the copies. Awake runs on the copies.</summary>
		public static T Instantiate<T>(T original, Transform parent) where T : Object
		{
			GameObject source = original as GameObject ?? (original as Component)?.gameObject;
			if (source is null)
				return (T)original.MemberwiseClone();
			var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject copy = CloneHierarchy(source, map);
			copy.name = source.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component)
					CopyFields(pair.Key, pair.Value, map);
			copy.transform.SetParent(parent, false);
			foreach (Object o in map.Values)
				if (o is MonoBehaviour mb)
					EngineHost.Awake(mb);
			return (T)map[original];
		}

		static GameObject CloneHierarchy(GameObject source, Dictionary<Object, Object> map)
		{
			var go = new GameObject(source.name);
			go.active = source.active;
			map[source] = go;
			map[source.transform] = go.transform;
			foreach (Component c in source.components)
				if (!(c is Transform))
					map[c] = go.Attach((Component)Activator.CreateInstance(c.GetType(), true));
			foreach (Transform child in source.transform.children)
				CloneHierarchy(child.gameObject, map).transform.SetParent(go.transform, false);
			return go;
		}

		/// <summary>Copies what Unity serializes: public fields, and the stand-in's own non-[NonSerialized] state.</summary>
		static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != typeof(Object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if ((f.Attributes & FieldAttributes.NotSerialized) == 0 && (f.IsPublic || t.Assembly == typeof(Object).Assembly))
						f.SetValue(to, Remap(f.GetValue(from), map));
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o)
				return map.TryGetValue(o, out Object copy) ? copy : o;
			if (value is Array array)
			{
				var result = (Array)array.Clone();
				for (int i = 0; i < result.Length; i++)
					result.SetValue(Remap(array.GetValue(i), map), i);
				return result;
			}
			if (value is IList list && value.GetType().IsGenericType)
			{
				var result = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list)
					result.Add(Remap(item, map));
				return result;
			}
			return value;
		}
	}
}
