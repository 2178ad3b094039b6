// Stand-in for the Unity engine's Component, Behaviour, Transform and RectTransform: a real parent/child
// hierarchy with local values; world position is the local positions summed up the parents.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// World position and Euler angles are derived without parent rotation or scale, which Unity
	/// applies, so they agree with Unity only under unrotated, unscaled parents.
	/// </summary>
	public abstract class Component : Object
	{
		[NonSerialized] GameObject _gameObject;

		public GameObject gameObject { get { return _gameObject; } internal set { _gameObject = value; } }
		public Transform transform { get { return _gameObject.transform; } }
		public override string name { get { return _gameObject.name; } set { _gameObject.name = value; } }

		public T GetComponent<T>() { return _gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>(bool includeInactive = false) { return _gameObject.GetComponentInChildren<T>(includeInactive); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return _gameObject.GetComponentsInChildren<T>(includeInactive); }
	}

	public abstract class Behaviour : Component
	{
		bool _enabled = true;

		public bool enabled { get { return _enabled; } set { _enabled = value; } }
		public bool isActiveAndEnabled { get { return _enabled && gameObject.activeInHierarchy; } }
	}

	public class Transform : Component, IEnumerable
	{
		[NonSerialized] Transform _parent;
		[NonSerialized] internal readonly List<Transform> children = new List<Transform>();
		Vector3 _localPosition;
		Vector3 _localScale = Vector3.one;
		Vector3 _localEulerAngles;

		public Transform parent { get { return _parent; } set { SetParent(value); } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		/// <summary>
		/// Enumerates a copy of the child list, so children reparented during a foreach are all
		/// still visited; Unity walks the live list by index.
		/// </summary>
		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

		public void SetParent(Transform parent) { SetParent(parent, true); }

		/// <summary>Moves under a new parent; with worldPositionStays the world position is kept.</summary>
		public void SetParent(Transform parent, bool worldPositionStays)
		{
			Vector3 world = position;
			_parent?.children.Remove(this);
			_parent = parent;
			parent?.children.Add(this);
			// Only the position is kept; Unity also keeps world rotation and scale.
			if (worldPositionStays)
				position = world;
			if (!gameObject.activeInHierarchy)
				EngineHost.StopInactiveCoroutines();
		}

		/// <summary>A direct child by name (a "a/b" path descends), inactive ones included; null when missing.</summary>
		public Transform Find(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
				if ((t = t?.children.Find(c => c.name == part)) == null)
					return null;
			return t;
		}

		public Transform FindChild(string name) { return Find(name); }

		public void SetAsLastSibling()
		{
			_parent?.children.Remove(this);
			_parent?.children.Add(this);
		}

		public Vector3 localPosition { get { return _localPosition; } set { _localPosition = value; } }
		public Vector3 localScale { get { return _localScale; } set { _localScale = value; } }
		public Vector3 localEulerAngles { get { return _localEulerAngles; } set { _localEulerAngles = value; } }
		public Quaternion localRotation { get { return Quaternion.Euler(_localEulerAngles.x, _localEulerAngles.y, _localEulerAngles.z); } set { _localEulerAngles = value.eulerAngles; } }

		public Vector3 position
		{
			get { return _parent is null ? _localPosition : _parent.position + _localPosition; }
			set { _localPosition = _parent is null ? value : value - _parent.position; }
		}

		public Vector3 eulerAngles
		{
			// Parent angles are added per axis, not composed as rotations.
			get { return _parent is null ? _localEulerAngles : _parent.eulerAngles + _localEulerAngles; }
			set { _localEulerAngles = _parent is null ? value : value - _parent.eulerAngles; }
		}
	}

	public class RectTransform : Transform
	{
		public enum Axis { Horizontal, Vertical }

		Vector2 _sizeDelta = new Vector2(100f, 100f);

		/// <summary>Anchors are taken as centred, so the anchored position is the local x/y.</summary>
		public Vector2 anchoredPosition
		{
			get { return localPosition; }
			set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
		}

		public Vector2 sizeDelta { get { return _sizeDelta; } set { _sizeDelta = value; } }
		/// <summary>
		/// Assumes a centred pivot and ignores anchors: a 100x100 sizeDelta gives x = y = -50 and
		/// width = height = 100.
		/// </summary>
		public Rect rect { get { return new Rect(-_sizeDelta.x / 2f, -_sizeDelta.y / 2f, _sizeDelta.x, _sizeDelta.y); } }

		/// <summary>Bottom-left, top-left, top-right, bottom-right corners of rect.</summary>
		public void GetLocalCorners(Vector3[] fourCornersArray)
		{
			Rect r = rect;
			fourCornersArray[0] = new Vector3(r.x, r.y, 0f);
			fourCornersArray[1] = new Vector3(r.x, r.y + r.height, 0f);
			fourCornersArray[2] = new Vector3(r.x + r.width, r.y + r.height, 0f);
			fourCornersArray[3] = new Vector3(r.x + r.width, r.y, 0f);
		}

		public void SetSizeWithCurrentAnchors(Axis axis, float size)
		{
			_sizeDelta = axis == Axis.Horizontal ? new Vector2(size, _sizeDelta.y) : new Vector2(_sizeDelta.x, size);
		}
	}
}
