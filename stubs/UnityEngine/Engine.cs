// Stand-in for Unity (not Unity's code): the player loop that runs the game's scripts - activation,
// the lifecycle callbacks, coroutines, Invoke, trigger physics, Destroy and scene loading.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Engine
	{
		internal static List<GameObject> Roots = new List<GameObject>();
		internal static int LoadDepth;
		internal static bool Loading => LoadDepth > 0;
		internal static double Time;
		internal static long Frame;
		internal static float DeltaTime;
		internal static float TimeScale = 1f;
		internal static List<KeyValuePair<Object, double>> DestroyQueue = new List<KeyValuePair<Object, double>>();
		internal static Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
		internal static Dictionary<string, Object> Prefabs = new Dictionary<string, Object>();
		internal static string PendingLevel;
		internal static List<string> GuiLabels = new List<string>();
		static HashSet<(Collider, Collider)> _touching = new HashSet<(Collider, Collider)>();
		static Dictionary<(Type, string), MethodInfo> _methods = new Dictionary<(Type, string), MethodInfo>();

		internal static IEnumerable<GameObject> AllObjects()
		{
			List<GameObject> all = new List<GameObject>();
			foreach (GameObject root in new List<GameObject>(Roots)) Walk(root, all);
			return all;
		}
		static void Walk(GameObject go, List<GameObject> all)
		{
			all.Add(go);
			foreach (Transform t in go.transform._children) Walk(t.gameObject, all);
		}
		static List<MonoBehaviour> ActiveBehaviours()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in AllObjects())
				if (go.activeInHierarchy)
					foreach (Component c in go._components) if (c is MonoBehaviour b) list.Add(b);
			return list;
		}

		// ---- reflection calls by name, as Unity finds its messages ----
		static MethodInfo Find(Type type, string name, int args)
		{
			if (_methods.TryGetValue((type, name + args), out MethodInfo found)) return found;
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length == args) { found = m; break; }
				if (found != null) break;
			}
			_methods[(type, name + args)] = found;
			return found;
		}
		internal static object Call(object target, string name, params object[] args)
		{
			MethodInfo m = Find(target.GetType(), name, args.Length);
			if (m == null)
			{
				if (args.Length == 1) { m = Find(target.GetType(), name, 0); args = new object[0]; }
				if (m == null) return null;
			}
			try { return m.Invoke(target, args); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return null; }
		}

		// ---- activation ----
		internal static void ActivationChanged(GameObject go, bool nowActive)
		{
			if (Loading) return;
			List<GameObject> tree = new List<GameObject>();
			Walk(go, tree);
			foreach (GameObject g in tree)
				foreach (Component c in new List<Component>(g._components))
				{
					if (!(c is Behaviour b)) continue;
					if (nowActive) { if (g.activeInHierarchy) Awaken(b); }
					else if (b._onEnableCalled) { Disable(b); if (b is MonoBehaviour mb) StopRoutines(mb); }
				}
		}
		internal static void Awaken(Behaviour b)
		{
			if (b._destroyed || !b.gameObject.activeInHierarchy) return;
			if (!b._awake) { b._awake = true; Call(b, "Awake"); }
			if (b._enabled && !b._onEnableCalled && !b._destroyed && b.gameObject.activeInHierarchy)
			{
				b._onEnableCalled = true;
				Call(b, "OnEnable");
			}
		}
		internal static void Disable(Behaviour b)
		{
			if (!b._onEnableCalled) return;
			b._onEnableCalled = false;
			Call(b, "OnDisable");
		}
		static void StopRoutines(MonoBehaviour b)
		{
			foreach (Routine r in b._routines) r.done = true;
		}

		// ---- coroutines ----
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator e, string name)
		{
			if (e == null) return null;
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Routine r = new Routine { name = name };
			r.stack.Push(e);
			owner._routines.Add(r);
			Advance(r);
			return new Coroutine { routine = r };
		}
		static void Advance(Routine r)
		{
			while (r.stack.Count > 0 && !r.done)
			{
				IEnumerator top = r.stack.Peek();
				bool moved;
				try { moved = top.MoveNext(); }
				catch (Exception e) { Debug.LogException(e); r.done = true; return; }
				if (!moved) { r.stack.Pop(); continue; }
				object y = top.Current;
				r.resumeFrame = Frame + 1;
				if (y is WaitForSeconds w) { r.resumeAt = Time + w.seconds; return; }
				if (y is WWW www) { r.www = www; return; }
				if (y is Coroutine c) { r.waitFor = c.routine; return; }
				if (y is IEnumerator nested) { r.stack.Push(nested); continue; }
				return;
			}
			r.done = true;
		}
		static bool Due(Routine r)
		{
			if (Frame < r.resumeFrame || Time + 1e-6 < r.resumeAt) return false;
			if (r.www != null) { r.www.WaitDone(); r.www = null; }
			if (r.waitFor != null) { if (!r.waitFor.done) return false; r.waitFor = null; }
			return true;
		}

		// ---- destroy ----
		internal static void Destroy(Object obj, float delay)
		{
			if (obj is null) return;
			DestroyQueue.Add(new KeyValuePair<Object, double>(obj, Time + delay));
		}
		static void DestroyNow(Object obj)
		{
			if (obj._destroyed) return;
			if (obj is GameObject go)
			{
				List<GameObject> tree = new List<GameObject>();
				Walk(go, tree);
				if (go.activeInHierarchy) ActivationChanged(go, false);
				foreach (GameObject g in tree)
					foreach (Component c in g._components) if (c is Behaviour b && b._awake && !c._destroyed) Call(b, "OnDestroy");
				foreach (GameObject g in tree)
				{
					g._destroyed = true;
					foreach (Component c in g._components)
					{
						c._destroyed = true;
						if (c is MonoBehaviour mb) { StopRoutines(mb); mb._invokes.Clear(); }
					}
				}
				if (go.transform._parent != null) go.transform._parent._children.Remove(go.transform);
				else Roots.Remove(go);
			}
			else if (obj is Component comp && !(obj is Transform))
			{
				if (comp is Behaviour b)
				{
					Disable(b);
					if (b._awake) Call(b, "OnDestroy");
				}
				if (comp is MonoBehaviour mb) { StopRoutines(mb); mb._invokes.Clear(); }
				comp._destroyed = true;
				comp.gameObject._components.Remove(comp);
			}
		}

		// ---- Instantiate: a deep copy whose inner references point at the copies ----
		internal static T Clone<T>(T original) where T : Object
		{
			GameObject src = original is GameObject g ? g : ((Component)(Object)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy;
			LoadDepth++;
			try
			{
				copy = CloneTree(src, null, map);
				foreach (KeyValuePair<Object, Object> pair in map)
					if (pair.Key is Component c && !(c is Transform)) CopyFields(c, (Component)pair.Value, map);
				copy._prefab = false;
				copy._keep = false;
			}
			finally { LoadDepth--; }
			if (copy.activeInHierarchy) ActivationChanged(copy, true);
			return original is GameObject ? (T)(Object)copy : (T)map[original];
		}
		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			// The copy keeps the source's name, while Unity adds "(Clone)" to the name of an
			// instantiated object.
			GameObject go = new GameObject(src.name);
			if (parent != null) { Roots.Remove(go); go.transform._parent = parent; parent._children.Add(go.transform); }
			go.tag = src.tag;
			go._activeSelf = src._activeSelf;
			go.transform.localPosition = src.transform.localPosition;
			go.transform.localRotation = src.transform.localRotation;
			go.transform.localScale = src.transform.localScale;
			map[src] = go;
			map[src.transform] = go.transform;
			foreach (Component c in src._components)
			{
				if (c is Transform || c._destroyed) continue;
				Component nc = (Component)Activator.CreateInstance(c.GetType());
				nc._gameObject = go;
				go._components.Add(nc);
				map[c] = nc;
			}
			foreach (Transform child in src.transform._children) CloneTree(child.gameObject, go.transform, map);
			return go;
		}
		static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
		{
			if (src is Behaviour sb) ((Behaviour)dst)._enabled = sb._enabled;
			for (Type t = src.GetType(); t != null && t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
				{
					// Only public fields are copied here, so private fields marked
					// [SerializeField], which Unity's Instantiate copies, keep the new component's
					// defaults.
					if (f.IsDefined(typeof(NonSerializedAttribute)) || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
					object v = f.GetValue(src);
					if (Remap(ref v, map)) f.SetValue(dst, v);
				}
		}
		static bool Remap(ref object v, Dictionary<Object, Object> map)
		{
			if (v == null) return true;
			if (v is Object o) { if (map.TryGetValue(o, out Object m)) v = m; return true; }
			Type t = v.GetType();
			if (t.IsValueType || v is string) return true;
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList copy = (IList)Activator.CreateInstance(t);
				foreach (object item in (IList)v) { object x = item; Remap(ref x, map); copy.Add(x); }
				v = copy;
				return true;
			}
			if (t.IsArray)
			{
				Array a = (Array)((Array)v).Clone();
				for (int i = 0; i < a.Length; i++) { object x = a.GetValue(i); Remap(ref x, map); a.SetValue(x, i); }
				v = a;
				return true;
			}
			// Other reference values, such as instances of [Serializable] classes, are not copied
			// and keep the new component's defaults, whereas Unity copies them by value.
			return false;
		}

		// ---- scenes ----
		internal static void Build(Action builder)
		{
			LoadDepth++;
			try { builder(); }
			finally { LoadDepth--; }
			foreach (GameObject go in new List<GameObject>(Roots)) if (go.activeInHierarchy) ActivationChanged(go, true);
		}
		static void LoadLevelNow(string name)
		{
			foreach (GameObject go in new List<GameObject>(Roots)) if (!go._keep) DestroyNow(go);
			Build(Scenes[name]);
			// Unity passes the loaded level's index to OnLevelWasLoaded, but this stub always
			// passes 0.
			foreach (MonoBehaviour b in ActiveBehaviours()) Call(b, "OnLevelWasLoaded", 0);
		}

		// ---- trigger physics ----
		static void Triggers()
		{
			List<Collider> colliders = new List<Collider>();
			foreach (GameObject go in AllObjects())
				if (go.activeInHierarchy)
					foreach (Component c in go._components) if (c is Collider col && col.enabled) colliders.Add(col);
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			List<(Collider, Collider)> entered = new List<(Collider, Collider)>();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider a = colliders[i], b = colliders[j];
					// A pair needs only one trigger here, while Unity also needs a Rigidbody on
					// one of the two before it sends trigger messages.
					if (!a.isTrigger && !b.isTrigger) continue;
					if (!a.Bounds().Overlaps(b.Bounds())) continue;
					now.Add((a, b));
					if (!_touching.Contains((a, b))) entered.Add((a, b));
				}
			_touching = now;
			foreach ((Collider a, Collider b) in entered)
			{
				// Only the first overlapping frame is reported, and no OnTriggerStay or
				// OnTriggerExit is sent; Unity sends those while the pair keeps overlapping and
				// after it separates.
				SendTrigger(a.gameObject, b);
				SendTrigger(b.gameObject, a);
			}
		}
		static void SendTrigger(GameObject go, Collider other)
		{
			if (go._destroyed || !go.activeInHierarchy) return;
			foreach (Component c in new List<Component>(go._components))
				if (c is MonoBehaviour b && b.enabled) Call(b, "OnTriggerEnter", other);
		}

		// ---- the frame ----
		internal static void Step(float dt)
		{
			DeltaTime = dt * TimeScale;
			Time += DeltaTime;
			Frame++;
			for (int pass = 0; pass < 8; pass++)
			{
				bool any = false;
				foreach (MonoBehaviour b in ActiveBehaviours())
					if (!b._started && b.enabled && !b._destroyed && b.gameObject.activeInHierarchy)
					{
						b._started = true;
						any = true;
						Call(b, "Start");
					}
				if (!any) break;
			}
			// Triggers are checked once per frame, before Update, while Unity steps physics on its
			// fixed timestep, which can run zero or several times in one frame.
			Triggers();
			foreach (MonoBehaviour b in ActiveBehaviours()) if (b._started && b.isActiveAndEnabled && !b._destroyed) Call(b, "Update");
			foreach (MonoBehaviour b in ActiveBehaviours())
			{
				foreach (Routine r in new List<Routine>(b._routines))
					if (!r.done && b.gameObject.activeInHierarchy && Due(r)) Advance(r);
				b._routines.RemoveAll(r => r.done);
				foreach (InvokeEntry inv in new List<InvokeEntry>(b._invokes))
				{
					if (!b._invokes.Contains(inv) || !b.gameObject.activeInHierarchy || Time + 1e-6 < inv.at) continue;
					if (inv.repeat > 0) inv.at += inv.repeat; else b._invokes.Remove(inv);
					Call(b, inv.name);
				}
			}
			Host.RaiseFrame();
			foreach (MonoBehaviour b in ActiveBehaviours()) if (b._started && b.isActiveAndEnabled && !b._destroyed) Call(b, "LateUpdate");
			GuiLabels.Clear();
			// OnGUI runs once per frame here, while Unity calls it several times a frame, once for
			// layout and once for each event such as a repaint.
			foreach (MonoBehaviour b in ActiveBehaviours()) if (b._started && b.isActiveAndEnabled && !b._destroyed) Call(b, "OnGUI");
			foreach (KeyValuePair<Object, double> due in new List<KeyValuePair<Object, double>>(DestroyQueue))
				if (Time + 1e-6 >= due.Value) { DestroyQueue.Remove(due); DestroyNow(due.Key); }
			Input.EndFrame();
			if (PendingLevel != null)
			{
				string level = PendingLevel;
				PendingLevel = null;
				LoadLevelNow(level);
			}
		}
	}
}
