// Stand-in for the Unity engine's UnityEngine.GameObject: a named node of the scene hierarchy holding
// components; every GameObject's transform is a RectTransform.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		[NonSerialized] internal readonly List<Component> components = new List<Component>();
		[NonSerialized] internal bool active = true;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			this.name = name;
			transform = (Transform)Attach(new RectTransform());
			EngineHost.objects.Add(this);
		}

		public Transform transform { get; }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy); } }

		/// <summary>Deactivating stops the coroutines of every behaviour that is no longer active in the hierarchy.</summary>
		public void SetActive(bool value)
		{
			active = value;
			if (!value)
				EngineHost.StopInactiveCoroutines();
		}

		internal Component Attach(Component c)
		{
			c.gameObject = this;
			components.Add(c);
			if (c is MonoBehaviour mb)
				EngineHost.behaviours.Add(mb);
			return c;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type) { return AddComponent(type, 0); }

		/// <summary>Adds a component, gives its still-null public object fields blank children, then runs its Awake.</summary>
		internal Component AddComponent(Type type, int depth)
		{
			if (typeof(Transform).IsAssignableFrom(type))
				return transform;
			Component c = Attach((Component)Activator.CreateInstance(type, true));
			EngineHost.FillBlankFields(c, depth);
			if (c is MonoBehaviour mb)
				EngineHost.Awake(mb);
			return c;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components)
				if (c is T t)
					return t;
			return default(T);
		}

		public T GetComponentInChildren<T>(bool includeInactive = false)
		{
			T[] all = GetComponentsInChildren<T>(includeInactive);
			return all.Length > 0 ? all[0] : default(T);
		}

		/// <summary>Components on this object and its descendants, depth first; inactive objects only when asked.</summary>
		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			var list = new List<T>();
			Collect(list, includeInactive);
			return list.ToArray();
		}

		void Collect<T>(List<T> list, bool includeInactive)
		{
			if (!includeInactive && !activeInHierarchy)
				return;
			foreach (Component c in components)
				if (c is T t)
					list.Add(t);
			foreach (Transform child in transform.children)
				child.gameObject.Collect(list, includeInactive);
		}
	}
}
