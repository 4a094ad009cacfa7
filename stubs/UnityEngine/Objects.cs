// Stand-in for Unity (not Unity's code): the object model - objects, game objects, components,
// transforms and behaviours - that the game's scripts are written against.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public class Object
	{
		internal bool _destroyed;
		internal string _name = "";
		public virtual string name { get { return _name; } set { _name = value; } }

		/// <summary>As in Unity, a destroyed object compares equal to null.</summary>
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = a is null || a._destroyed;
			bool bNull = b is null || b._destroyed;
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object other) => ReferenceEquals(this, other);
		public override int GetHashCode() => RuntimeHelpers.GetHashCode(this);
		public override string ToString() => name;

		public static T Instantiate<T>(T original) where T : Object => Engine.Clone(original);
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			T clone = Engine.Clone(original);
			Transform t = clone is GameObject g ? g.transform : (clone as Component).transform;
			t.position = position;
			t.rotation = rotation;
			return clone;
		}
		public static void Destroy(Object obj) => Engine.Destroy(obj, 0f);
		public static void Destroy(Object obj, float t) => Engine.Destroy(obj, t);
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target is GameObject g ? g : (target as Component).gameObject;
			go.transform.root.gameObject._keep = true;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> _components = new List<Component>();
		internal bool _activeSelf = true;
		internal bool _prefab;
		internal bool _keep;
		public string tag = "Untagged";
		public Transform transform { get; }
		public GameObject gameObject => this;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			_name = name;
			// Every object gets a RectTransform in this stub, while in Unity an ordinary game
			// object has a plain Transform.
			transform = new RectTransform();
			transform._gameObject = this;
			_components.Add(transform);
			Engine.Roots.Add(this);
		}

		public bool activeSelf => _activeSelf;
		public bool activeInHierarchy => !_destroyed && _activeSelf
			&& (transform._parent == null ? !_prefab : transform._parent.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			if (_activeSelf == value) return;
			bool was = activeInHierarchy;
			_activeSelf = value;
			if (was != activeInHierarchy) Engine.ActivationChanged(this, !was);
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			c._gameObject = this;
			_components.Add(c);
			if (c is Behaviour b && activeInHierarchy && !Engine.Loading) Engine.Awaken(b);
			return c;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in _components) if (c is T t && !c._destroyed) return t;
			return default(T);
		}

		public T GetComponentInChildren<T>()
		{
			T[] all = GetComponentsInChildren<T>();
			return all.Length > 0 ? all[0] : default(T);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			List<T> found = new List<T>();
			Collect(this, found, includeInactive);
			return found.ToArray();
		}
		static void Collect<T>(GameObject go, List<T> found, bool includeInactive)
		{
			if (!includeInactive && !go.activeInHierarchy) return;
			foreach (Component c in go._components) if (c is T t && !c._destroyed) found.Add(t);
			foreach (Transform child in go.transform._children) Collect(child.gameObject, found, includeInactive);
		}

		/// <summary>The first active object with the tag, in hierarchy order.</summary>
		public static GameObject FindGameObjectWithTag(string tag)
		{
			foreach (GameObject go in Engine.AllObjects())
				if (go.tag == tag && go.activeInHierarchy) return go;
			return null;
		}
	}

	public class Component : Object
	{
		internal GameObject _gameObject;
		public GameObject gameObject => _gameObject;
		public Transform transform => _gameObject.transform;
		public override string name { get { return _gameObject.name; } set { _gameObject.name = value; } }
		public string tag { get { return _gameObject.tag; } set { _gameObject.tag = value; } }
		public T GetComponent<T>() => _gameObject.GetComponent<T>();
		public T GetComponentInChildren<T>() => _gameObject.GetComponentInChildren<T>();
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) => _gameObject.GetComponentsInChildren<T>(includeInactive);
	}

	/// <summary>Positions compose through the parent chain by translation only.</summary>
	public class Transform : Component, IEnumerable
	{
		internal Transform _parent;
		internal readonly List<Transform> _children = new List<Transform>();
		public Vector3 localPosition { get; set; }
		public Quaternion localRotation { get; set; } = Quaternion.identity;
		public Vector3 localScale { get; set; } = Vector3.one;

		public Vector3 position
		{
			// Unity also applies the parent's rotation and scale to a child's position, which this
			// stub ignores.
			get { return _parent == null ? localPosition : _parent.position + localPosition; }
			set { localPosition = _parent == null ? value : value - _parent.position; }
		}
		public Quaternion rotation
		{
			get { return _parent == null ? localRotation : _parent.rotation * localRotation; }
			set { localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
		}
		public Vector3 localEulerAngles
		{
			get { return localRotation.eulerAngles; }
			set { localRotation = Quaternion.Euler(value); }
		}

		public Transform parent { get { return _parent; } set { SetParent(value, true); } }
		public Transform root => _parent == null ? this : _parent.root;
		public int childCount => _children.Count;

		public void SetParent(Transform newParent) => SetParent(newParent, true);
		public void SetParent(Transform newParent, bool worldPositionStays)
		{
			if (newParent == _parent) return;
			GameObject go = gameObject;
			bool was = go.activeInHierarchy;
			Vector3 world = position;
			Quaternion worldRotation = rotation;
			if (_parent != null) _parent._children.Remove(this); else Engine.Roots.Remove(go);
			_parent = newParent;
			if (_parent != null) _parent._children.Add(this); else Engine.Roots.Add(go);
			if (worldPositionStays) { position = world; rotation = worldRotation; }
			if (was != go.activeInHierarchy) Engine.ActivationChanged(go, !was);
		}

		/// <summary>Iterates over a snapshot of the children.</summary>
		public IEnumerator GetEnumerator() => new List<Transform>(_children).GetEnumerator();
	}

	public class RectTransform : Transform
	{
		public Vector2 anchoredPosition
		{
			get { return new Vector2(localPosition.x, localPosition.y); }
			set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
		}
	}

	public class Behaviour : Component
	{
		internal bool _enabled = true;
		internal bool _awake, _onEnableCalled, _started;
		public bool enabled
		{
			get { return _enabled; }
			set
			{
				if (_enabled == value) return;
				_enabled = value;
				if (gameObject != null && gameObject.activeInHierarchy && !Engine.Loading)
				{
					if (value) Engine.Awaken(this); else Engine.Disable(this);
				}
			}
		}
		public bool isActiveAndEnabled => _enabled && gameObject.activeInHierarchy;
	}

	public class MonoBehaviour : Behaviour
	{
		internal readonly List<Routine> _routines = new List<Routine>();
		internal readonly List<InvokeEntry> _invokes = new List<InvokeEntry>();

		public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine, null);
		public Coroutine StartCoroutine(string methodName)
		{
			IEnumerator e = (IEnumerator)Engine.Call(this, methodName);
			return Engine.StartCoroutine(this, e, methodName);
		}
		public void StopCoroutine(string methodName)
		{
			foreach (Routine r in _routines) if (r.name == methodName) r.done = true;
		}
		public void StopAllCoroutines()
		{
			foreach (Routine r in _routines) r.done = true;
		}
		public void Invoke(string methodName, float time) => _invokes.Add(new InvokeEntry { name = methodName, at = Engine.Time + time, repeat = -1 });
		public void InvokeRepeating(string methodName, float time, float repeatRate) => _invokes.Add(new InvokeEntry { name = methodName, at = Engine.Time + time, repeat = repeatRate });
		public void CancelInvoke() => _invokes.Clear();
		public void CancelInvoke(string methodName) => _invokes.RemoveAll(i => i.name == methodName);
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute { }

	public class Coroutine
	{
		internal Routine routine;
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	internal class Routine
	{
		public string name;
		public Stack<IEnumerator> stack = new Stack<IEnumerator>();
		public double resumeAt;
		public long resumeFrame;
		public WWW www;
		public Routine waitFor;
		public bool done;
	}

	internal class InvokeEntry
	{
		public string name;
		public double at;
		public float repeat;
	}
}
