// Stand-in for the Unity engine (not rebuilt): Object, GameObject, Component, Transform and the behaviours.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		bool pendingDestroy;
		string objectName = "";

		public virtual string name
		{
			get { return objectName; }
			set { objectName = value; }
		}

		static bool IsNull(Object o) { return o is null || o.destroyed; }

		public static bool operator ==(Object a, Object b)
		{
			if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static implicit operator bool(Object o) { return !IsNull(o); }

		public override bool Equals(object other) { return other is Object o ? this == o : other == null && destroyed; }

		public override int GetHashCode() { return base.GetHashCode(); }

		/// <summary>
		/// Gives the bare name, while Unity's ToString adds the type in parentheses.
		/// </summary>
		public override string ToString() { return name; }

		public static void Destroy(Object obj)
		{
			if (IsNull(obj) || obj.pendingDestroy) return;
			obj.pendingDestroy = true;
			Engine.pendingDestroys.Add(obj);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			var go = target as GameObject ?? ((Component)target).gameObject;
			go.transform.root.gameObject.keep = true;
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Engine.Instantiate(original, position, rotation);
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			return (T)Engine.Instantiate(original, null, null);
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			return FindObjectsOfType<T>().FirstOrDefault();
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			var found = new List<T>();
			foreach (var root in Engine.Roots()) root.Collect(found, false);
			return found.ToArray();
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true, keep, asset;
		internal Action<GameObject> builder;

		public Transform transform { get; private set; }
		public int layer { get; set; }
		/// <summary>
		/// Any string is accepted as a tag here, while Unity throws for a tag that is not defined.
		/// </summary>
		public string tag { get; set; } = "Untagged";

		public GameObject(string name) : this(name, false) { }

		public GameObject(string name, params Type[] components) : this(name, false, components) { }

		internal GameObject(string name, bool asset, params Type[] types)
		{
			this.name = name;
			this.asset = asset;
			transform = (Transform)Activator.CreateInstance(types.Contains(typeof(RectTransform)) ? typeof(RectTransform) : typeof(Transform), true);
			transform.Attach(this);
			components.Add(transform);
			if (!asset) Engine.objects.Add(this);
			foreach (var t in types.Where(t => t != typeof(RectTransform))) AddComponent(t);
		}

		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy
		{
			get { return !destroyed && !asset && active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (active == value) return;
			bool was = activeInHierarchy;
			active = value;
			if (was != activeInHierarchy) Engine.Refresh(this);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
			{
				foreach (var t in req.types)
				{
					if (GetComponent(t) == null) AddComponent(t);
				}
			}
			var c = (Component)Activator.CreateInstance(type, true);
			c.Attach(this);
			components.Add(c);
			if (c is Behaviour b) Engine.behaviours.Add(b);
			Engine.Refresh(c);
			return c;
		}

		public Component GetComponent(Type type) { return components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c)); }

		public T GetComponent<T>() { return components.Where(c => !c.destroyed).OfType<T>().FirstOrDefault(); }

		public T[] GetComponents<T>() { return components.Where(c => !c.destroyed).OfType<T>().ToArray(); }

		public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>().FirstOrDefault(); }

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			var found = new List<T>();
			Collect(found, includeInactive);
			return found.ToArray();
		}

		internal void Collect<T>(List<T> found, bool includeInactive)
		{
			if (!includeInactive && !activeInHierarchy) return;
			found.AddRange(GetComponents<T>());
			foreach (var child in transform.children) child.gameObject.Collect(found, includeInactive);
		}

		public T GetComponentInParent<T>()
		{
			for (var t = transform; t != null; t = t.parent)
			{
				var c = t.gameObject.GetComponent<T>();
				if (c != null) return c;
			}
			return default(T);
		}

		/// <summary>Finds an active object by name, or by a path from a root ("UIRoot/Title").</summary>
		public static GameObject Find(string name)
		{
			var parts = name.Split('/');
			if (parts.Length == 1) return Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
			var found = Engine.Roots().FirstOrDefault(o => o.name == parts[0] && o.activeInHierarchy);
			for (int i = 1; i < parts.Length && found != null; i++)
			{
				found = found.transform.children.Select(c => c.gameObject).FirstOrDefault(o => o.name == parts[i] && o.activeInHierarchy);
			}
			return found;
		}
	}

	public class Component : Object
	{
		GameObject owner;

		internal void Attach(GameObject go) { owner = go; }

		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }
		public string tag { get { return owner.tag; } set { owner.tag = value; } }

		public override string name
		{
			get { return owner.name; }
			set { owner.name = value; }
		}

		public T GetComponent<T>() { return owner.GetComponent<T>(); }
		public T GetComponentInChildren<T>() { return owner.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return owner.GetComponentsInChildren<T>(includeInactive); }
		public T GetComponentInParent<T>() { return owner.GetComponentInParent<T>(); }
	}

	public class Transform : Component, IEnumerable
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Vector3 localPosition { get; set; }
		public Vector3 localScale { get; set; } = Vector3.one;
		public Quaternion rotation { get; set; } = Quaternion.identity;
		public Vector3 forward { get; private set; } = new Vector3(0, 0, 1);

		public Vector3 position
		{
			// World position is just the sum of local positions up the chain, while Unity also
			// applies each parent's rotation and scale.
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		public Transform parent
		{
			get { return parentTransform; }
			set { SetParent(value, true); }
		}

		public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		/// <summary>
		/// Only a direct child with exactly this name matches, while Unity's Find also takes a path
		/// through several levels.
		/// </summary>
		public Transform Find(string name) { return children.FirstOrDefault(c => c.name == name); }
		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

		public void SetParent(Transform parent, bool worldPositionStays = true)
		{
			var world = position;
			bool was = gameObject.activeInHierarchy;
			Detach();
			parentTransform = parent;
			if (parent != null) parent.children.Add(this);
			if (worldPositionStays) position = world;
			if (was != gameObject.activeInHierarchy) Engine.Refresh(gameObject);
		}

		internal void Detach()
		{
			if (parentTransform != null) parentTransform.children.Remove(this);
			parentTransform = null;
		}

		public void SetAsLastSibling()
		{
			if (parentTransform == null) return;
			parentTransform.children.Remove(this);
			parentTransform.children.Add(this);
		}

		public void LookAt(Vector3 worldPosition)
		{
			var d = worldPosition - position;
			// Only forward changes and rotation stays as it was, whereas in Unity LookAt turns the
			// rotation and forward follows from it; setting rotation here likewise leaves forward
			// alone.
			if (d.magnitude > 0) forward = d * (1f / d.magnitude);
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta { get; set; }
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;
		internal bool awoken, onEnabled, started;

		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (isEnabled == value) return;
				isEnabled = value;
				Engine.Refresh(this);
			}
		}

		public bool isActiveAndEnabled { get { return !destroyed && isEnabled && gameObject.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			// The first step runs even when the object is inactive, while Unity refuses to start a
			// coroutine on an inactive object and logs an error.
			var co = new Coroutine(this, routine);
			Engine.Step(co);
			if (!co.done) Engine.coroutines.Add(co);
			return co;
		}
	}

	public class ScriptableObject : Object
	{
	}
}
