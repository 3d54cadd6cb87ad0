// Stand-in for the Unity engine's object model (UnityEngine): plain, lets the scripts run.
// Objects and components, messages by name, activation, frames, coroutines, invokes, Instantiate and Destroy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string _name = "";
		public string name
		{
			get { return this is Component c ? c.gameObject._name : _name; }
			set { if (this is Component c) c.gameObject._name = value; else _name = value; }
		}
		public int GetInstanceID() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }
		public override bool Equals(object o) { return o is Object b ? this == b : o == null && destroyed; }
		public override int GetHashCode() { return GetInstanceID(); }
		public static bool operator ==(Object a, Object b)
		{
			bool an = a is null || a.destroyed, bn = b is null || b.destroyed;
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return o != null; }

		public static void Destroy(Object o, float t = 0) { Host.ScheduleDestroy(o, t); }
		public static void DestroyImmediate(Object o) { Host.DestroyNow(o); }
		/// <summary>
		/// Does nothing here; in Unity it keeps the object when a new scene loads.
		/// </summary>
		public static void DontDestroyOnLoad(Object o) { }

		public static T Instantiate<T>(T original) where T : Object { return Host.Clone(original, null, null, null); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return Host.Clone(original, position, rotation, null); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object { return Host.Clone(original, position, rotation, parent); }
		public static T Instantiate<T>(T original, Transform parent) where T : Object { return Host.Clone(original, null, null, parent); }

		public static T FindObjectOfType<T>(bool includeInactive = false) { return FindObjectsOfType<T>(includeInactive).FirstOrDefault(); }
		public static T[] FindObjectsOfType<T>(bool includeInactive = false)
		{
			var list = new List<T>();
			foreach (var root in Host.roots.ToArray())
				root.Collect(list, includeInactive);
			return list.ToArray();
		}
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool _activeSelf = true;
		/// <summary>
		/// Any string is accepted; Unity throws when a tag is set that is not defined in the
		/// project.
		/// </summary>
		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name, params Type[] types)
		{
			this.name = name;
			var t = new Transform();
			t._gameObject = this;
			components.Add(t);
			Host.roots.Add(this);
			foreach (var type in types) AddComponent(type);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return _activeSelf; } }
		public bool activeInHierarchy { get { return !destroyed && _activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public void SetActive(bool value)
		{
			if (_activeSelf == value || destroyed) return;
			_activeSelf = value;
			Host.Refresh(this);
		}
		public bool CompareTag(string t) { return tag == t; }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type);
			Attach(c);
			if (c is MonoBehaviour m) Host.Wake(m);
			return c;
		}
		internal void Attach(Component c)
		{
			c._gameObject = this;
			components.Add(c);
			if (c is MonoBehaviour m) Host.behaviours.Add(m);
		}

		public T GetComponent<T>() { foreach (var c in components) if (c is T t && !c.destroyed) return t; return default(T); }
		public Component GetComponent(Type type) { foreach (var c in components) if (type.IsInstanceOfType(c) && !c.destroyed) return c; return null; }
		public T[] GetComponents<T>() { return components.Where(c => !c.destroyed).OfType<T>().ToArray(); }
		public T GetComponentInChildren<T>(bool includeInactive = false) { return GetComponentsInChildren<T>(includeInactive).FirstOrDefault(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			var list = new List<T>();
			if (includeInactive || activeInHierarchy) Collect(list, includeInactive);
			return list.ToArray();
		}
		internal void Collect<T>(List<T> list, bool includeInactive)
		{
			if (destroyed || !includeInactive && !activeInHierarchy) return;
			list.AddRange(GetComponents<T>());
			foreach (var child in transform.children.ToArray()) child.gameObject.Collect(list, includeInactive);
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
		/// <summary>
		/// Delivers to every component with the method even on an inactive object; Unity sends no
		/// messages to inactive objects.
		/// </summary>
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool received = false;
			foreach (var m in components.OfType<MonoBehaviour>().ToArray())
				received |= Host.Send(m, methodName, value);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		/// <summary>
		/// Matches only a plain name; Unity also accepts a path with slashes, such as a parent and
		/// child name.
		/// </summary>
		public static GameObject Find(string name)
		{
			foreach (var root in Host.roots.ToArray())
			{
				var found = root.FindActive(name);
				if (found != null) return found;
			}
			return null;
		}
		GameObject FindActive(string n)
		{
			if (!activeInHierarchy) return null;
			if (name == n) return this;
			foreach (var child in transform.children.ToArray())
			{
				var found = child.gameObject.FindActive(n);
				if (found != null) return found;
			}
			return null;
		}
	}

	public class Component : Object
	{
		internal GameObject _gameObject;
		public GameObject gameObject { get { return _gameObject; } }
		public Transform transform { get { return _gameObject.transform; } }
		public string tag { get { return _gameObject.tag; } set { _gameObject.tag = value; } }
		public bool CompareTag(string t) { return _gameObject.tag == t; }
		public T GetComponent<T>() { return _gameObject.GetComponent<T>(); }
		public Component GetComponent(Type type) { return _gameObject.GetComponent(type); }
		public T[] GetComponents<T>() { return _gameObject.GetComponents<T>(); }
		public T GetComponentInChildren<T>(bool includeInactive = false) { return _gameObject.GetComponentInChildren<T>(includeInactive); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return _gameObject.GetComponentsInChildren<T>(includeInactive); }
		public T GetComponentInParent<T>() { return _gameObject.GetComponentInParent<T>(); }
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { _gameObject.SendMessage(methodName, value, options); }
	}

	public class Behaviour : Component
	{
		internal bool _enabled = true;
		public bool enabled
		{
			get { return _enabled; }
			set
			{
				if (_enabled == value) return;
				_enabled = value;
				if (this is MonoBehaviour m && !destroyed) Host.Refresh(m);
			}
		}
		public bool isActiveAndEnabled { get { return _enabled && gameObject.activeInHierarchy; } }
	}

	public class YieldInstruction { }
	public class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public class WaitForEndOfFrame : YieldInstruction { }
	public class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal float resumeTime;
		internal int stepFrame;
		internal bool endOfFrame, done;
		internal Coroutine waitFor;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, enabledSent, started;

		public static void print(object message) { Debug.Log(message); }

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (!gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				return null;
			}
			var co = new Coroutine { owner = this };
			co.stack.Push(routine);
			Host.coroutines.Add(co);
			Host.Step(co);
			return co;
		}
		public void StopCoroutine(Coroutine co) { if (co != null) co.done = true; }
		public void StopAllCoroutines() { foreach (var co in Host.coroutines) if (co.owner == (object)this) co.done = true; }

		public void Invoke(string methodName, float time) { Host.invokes.Add(new Host.InvokeEntry { owner = this, method = methodName, next = Time.time + time, rate = -1 }); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { Host.invokes.Add(new Host.InvokeEntry { owner = this, method = methodName, next = Time.time + time, rate = repeatRate }); }
		public void CancelInvoke() { Host.invokes.RemoveAll(i => i.owner == (object)this); }
		public void CancelInvoke(string methodName) { Host.invokes.RemoveAll(i => i.owner == (object)this && i.method == methodName); }
		public bool IsInvoking(string methodName) { return Host.invokes.Any(i => i.owner == (object)this && i.method == methodName); }
	}

	/// <summary>The host's side of the engine: frames, the scene, and what a player's device would send.</summary>
	public static class Host
	{
		internal class InvokeEntry { public MonoBehaviour owner; public string method; public float next, rate; }

		internal static readonly List<GameObject> roots = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
		static readonly List<KeyValuePair<Object, float>> pendingDestroy = new List<KeyValuePair<Object, float>>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		internal static event Action Resetting;

		/// <summary>Exceptions thrown by scripts; the engine logs them and goes on, as Unity does.</summary>
		public static readonly List<Exception> Exceptions = new List<Exception>();
		public static IReadOnlyList<GameObject> RootObjects { get { return roots; } }

		public static void Reset()
		{
			foreach (var root in roots.ToArray()) MarkDestroyed(root);
			roots.Clear(); behaviours.Clear(); coroutines.Clear(); invokes.Clear(); pendingDestroy.Clear(); Exceptions.Clear();
			Time.Reset();
			Input.Reset();
			Physics.contacts.Clear();
			Resetting?.Invoke();
		}

		public static void Run(float seconds)
		{
			for (int i = 0, n = Mathf.RoundToInt(seconds / 0.02f); i < n; i++) Frame();
		}

		public static void Frame(float deltaTime = 0.02f)
		{
			Time.Advance(deltaTime);
			for (int pass = 0; pass < 10; pass++)
			{
				var pending = behaviours.Where(b => b.enabledSent && !b.started).ToArray();
				if (pending.Length == 0) break;
				foreach (var b in pending)
					if (b.enabledSent && !b.started) { b.started = true; Send(b, "Start"); }
			}
			// FixedUpdate and the physics step run exactly once per frame whatever deltaTime is;
			// Unity runs them zero or more times per frame at a fixed interval.
			Call("FixedUpdate");
			Physics.Step();
			Call("Update");
			foreach (var inv in invokes.ToArray())
			{
				if (!invokes.Contains(inv) || inv.owner == null || !inv.owner.gameObject.activeInHierarchy || Time.time < inv.next) continue;
				if (inv.rate < 0) invokes.Remove(inv); else inv.next += Mathf.Max(inv.rate, 0.0001f);
				Send(inv.owner, inv.method);
			}
			foreach (var co in coroutines.ToArray())
				if (!co.done && !co.endOfFrame && co.stepFrame < Time.frameCount && Time.time >= co.resumeTime && (co.waitFor == null || co.waitFor.done)) Step(co);
			Call("LateUpdate");
			foreach (var co in coroutines.ToArray())
				if (!co.done && co.endOfFrame) Step(co);
			coroutines.RemoveAll(c => c.done);
			foreach (var d in pendingDestroy.ToArray())
				if (d.Value <= Time.time) { pendingDestroy.Remove(d); DestroyNow(d.Key); }
		}

		public static void Quit() { foreach (var b in behaviours.ToArray()) Send(b, "OnApplicationQuit"); }
		public static void Pause(bool paused) { foreach (var b in behaviours.ToArray()) Send(b, "OnApplicationPause", paused); }

		static void Call(string message)
		{
			foreach (var b in behaviours.ToArray())
				if (b.enabledSent && b.started && !b.destroyed) Send(b, message);
		}

		internal static MethodInfo Method(Type type, string name)
		{
			if (methods.TryGetValue((type, name), out var found)) return found;
			for (var t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
			return methods[(type, name)] = found;
		}

		internal static bool Send(MonoBehaviour b, string name, object arg = null)
		{
			var m = Method(b.GetType(), name);
			if (m == null || b.destroyed) return false;
			try
			{
				var result = m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { arg });
				if (result is IEnumerator routine && b.gameObject.activeInHierarchy) b.StartCoroutine(routine);
			}
			catch (TargetInvocationException e)
			{
				Exceptions.Add(e.InnerException);
				Debug.LogError(e.InnerException.ToString());
			}
			return true;
		}

		internal static void Step(Coroutine co)
		{
			co.stepFrame = Time.frameCount;
			co.endOfFrame = false;
			co.waitFor = null;
			try
			{
				while (co.stack.Count > 0)
				{
					var top = co.stack.Peek();
					if (!top.MoveNext()) { co.stack.Pop(); continue; }
					var y = top.Current;
					if (y is IEnumerator nested) { co.stack.Push(nested); continue; }
					if (y is WaitForSeconds w) co.resumeTime = Time.time + w.seconds;
					else if (y is WaitForEndOfFrame) co.endOfFrame = true;
					else if (y is Coroutine other) co.waitFor = other;
					return;
				}
			}
			catch (Exception e)
			{
				Exceptions.Add(e);
				Debug.LogError(e.ToString());
			}
			co.done = true;
		}

		internal static void Wake(MonoBehaviour m)
		{
			if (m.destroyed) return;
			bool active = m.gameObject.activeInHierarchy;
			if (active && !m.awoken) { m.awoken = true; Send(m, "Awake"); }
			Refresh(m);
		}

		internal static void Refresh(MonoBehaviour m)
		{
			if (m.destroyed) return;
			bool should = m.enabled && m.gameObject.activeInHierarchy && m.awoken;
			if (should == m.enabledSent) return;
			m.enabledSent = should;
			Send(m, should ? "OnEnable" : "OnDisable");
		}

		internal static void Refresh(GameObject go)
		{
			if (go.destroyed) return;
			bool active = go.activeInHierarchy;
			foreach (var m in go.components.OfType<MonoBehaviour>().ToArray())
			{
				if (active) Wake(m); else Refresh(m);
				if (!active) foreach (var co in coroutines) if (co.owner == (object)m) co.done = true;
			}
			foreach (var child in go.transform.children.ToArray())
				if (child.gameObject.activeSelf) Refresh(child.gameObject);
		}

		internal static void ScheduleDestroy(Object o, float t)
		{
			if (o is null || o.destroyed) return;
			pendingDestroy.Add(new KeyValuePair<Object, float>(o, Time.time + t));
		}

		internal static void DestroyNow(Object o)
		{
			if (o is null || o.destroyed) return;
			// Silently ignored; Unity logs an error when asked to destroy a Transform.
			if (o is Transform) return;
			if (o is Component c)
			{
				if (c is MonoBehaviour m) { if (m.enabledSent) { m.enabledSent = false; Send(m, "OnDisable"); } if (m.awoken) Send(m, "OnDestroy"); }
				c.gameObject.components.Remove(c);
				MarkDestroyed(c);
				return;
			}
			if (!(o is GameObject go)) { MarkDestroyed(o); return; }
			if (go.activeSelf) go.SetActive(false);
			foreach (var m in go.GetComponentsInChildren<MonoBehaviour>(true)) if (m.awoken) Send(m, "OnDestroy");
			if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform); else roots.Remove(go);
			MarkDestroyed(go);
		}

		static void MarkDestroyed(Object o)
		{
			o.destroyed = true;
			if (o is MonoBehaviour m)
			{
				behaviours.Remove(m);
				invokes.RemoveAll(i => i.owner == (object)m);
				foreach (var co in coroutines) if (co.owner == (object)m) co.done = true;
			}
			if (o is GameObject go)
			{
				foreach (var c in go.components.ToArray()) MarkDestroyed(c);
				foreach (var child in go.transform.children.ToArray()) MarkDestroyed(child.gameObject);
			}
		}

		// Instantiate: copies the hierarchy, then every field, remapping references that point inside it.
		internal static T Clone<T>(T original, Vector3? position, Quaternion? rotation, Transform parent) where T : Object
		{
			var source = original is Component oc ? oc.gameObject : original as GameObject;
			// Throws for any other Object, such as a ScriptableObject, which Unity can
			// instantiate.
			if (source == null) throw new ArgumentException("Instantiate: the original is null or not a GameObject or component");
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			var copy = CopyTree(source, null, map);
			copy.name = source.name + "(Clone)";
			foreach (var pair in map.ToArray())
				if (pair.Key is Component from && !(from is Transform)) CopyFields(from, pair.Value, from.GetType(), map);
			if (parent != null) copy.transform.SetParent(parent, false);
			if (position.HasValue) copy.transform.position = position.Value;
			if (rotation.HasValue) copy.transform.rotation = rotation.Value;
			foreach (var m in copy.GetComponentsInChildren<MonoBehaviour>(true)) m.awoken = m.enabledSent = m.started = false;
			Refresh(copy);
			return (T)map[original];
		}

		static GameObject CopyTree(GameObject src, Transform parent, Dictionary<object, object> map)
		{
			var go = new GameObject(src.name) { tag = src.tag, layer = src.layer };
			go._activeSelf = src.activeSelf;
			map[src] = go;
			map[src.transform] = go.transform;
			go.transform.localScale = src.transform.localScale;
			if (parent != null) go.transform.SetParent(parent, false);
			go.transform.localPosition = src.transform.localPosition;
			go.transform.localRotation = src.transform.localRotation;
			foreach (var c in src.components)
			{
				if (c is Transform || c.destroyed) continue;
				var nc = (Component)Activator.CreateInstance(c.GetType());
				go.Attach(nc);
				map[c] = nc;
			}
			foreach (var child in src.transform.children) CopyTree(child.gameObject, go.transform, map);
			return go;
		}

		static void CopyFields(object from, object to, Type type, Dictionary<object, object> map)
		{
			for (var t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsNotSerialized) f.SetValue(to, Remap(f.GetValue(from), map));
			if (from is Behaviour b) ((Behaviour)to)._enabled = b.enabled;
		}

		static object Remap(object value, Dictionary<object, object> map)
		{
			if (value == null) return null;
			if (map.TryGetValue(value, out var mapped)) return mapped;
			if (value is Array a)
			{
				var na = (Array)a.Clone();
				if (!a.GetType().GetElementType().IsValueType)
					for (int i = 0; i < na.Length; i++) na.SetValue(Remap(a.GetValue(i), map), i);
				return na;
			}
			if (value is IList list && value.GetType().IsGenericType && !value.GetType().GetGenericArguments()[0].IsValueType)
			{
				var nl = (IList)Activator.CreateInstance(value.GetType());
				foreach (var item in list) nl.Add(Remap(item, map));
				return nl;
			}
			var vt = value.GetType();
			if (!(value is Object) && !vt.IsValueType && vt != typeof(string) && vt.IsSerializable && !(value is Delegate))
			{
				var nv = Activator.CreateInstance(vt);
				CopyFields(value, nv, vt, map);
				return nv;
			}
			return value;
		}
	}
}
