// Stand-in for the Unity player loop: it keeps the scene, sends the lifecycle messages (Awake,
// OnEnable, Start, Update, OnGUI, OnDisable, OnDestroy), runs coroutines and Invoke, copies objects
// for Instantiate and destroys them at the end of the frame. The start and the tests call RunFrame
// once a frame; Unity itself would.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public static class EngineLoop
	{
		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public Coroutine handle;
			public object wait;
			public int frame;
			public float resumeTime;
		}

		class Invocation
		{
			public MonoBehaviour owner;
			public string method;
			public float time;
		}

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static bool isCloning;
		static readonly List<Routine> routines = new List<Routine>();
		static readonly List<Invocation> invocations = new List<Invocation>();
		static readonly List<Object> destroyQueue = new List<Object>();
		static readonly List<KeyValuePair<Object, float>> delayedDestroys = new List<KeyValuePair<Object, float>>();
		static readonly Dictionary<string, MethodInfo> methodCache = new Dictionary<string, MethodInfo>();
		static int frameCount;

		/// <summary>
		/// Every frame advances time by exactly this; in Unity deltaTime is the measured length of
		/// the last frame and varies.
		/// </summary>
		public const float FrameTime = 1f / 30f;

		/// <summary>
		/// A prefab: an asset outside the scene that gets no messages until Instantiate copies it.
		/// </summary>
		public static GameObject NewPrefab(string name)
		{
			GameObject prefab = new GameObject(name);
			prefab.isPrefab = true;
			return prefab;
		}

		/// <summary>
		/// Unlike Unity, a frame sends no FixedUpdate or LateUpdate message; only Start and Update
		/// reach the behaviours here.
		/// </summary>
		public static void RunFrame()
		{
			frameCount++;
			Time.deltaTime = FrameTime;
			Time.time += FrameTime;
			// Resumes each such coroutine once per frame, before Start; in Unity it resumes after
			// each physics step, which can run zero or several times in a frame.
			Resume(r => r.wait is WaitForFixedUpdate && r.frame < frameCount);
			foreach (Behaviour b in LiveBehaviours()) {
				if (!b.started && b.enabled && b.gameObject.activeInHierarchy && !IsDestroyPending(b)) {
					b.started = true;
					Call(b, "Start");
				}
			}
			foreach (Behaviour b in LiveBehaviours()) {
				if (b.started && b.enabled && !IsDestroyPending(b)) {
					Call(b, "Update");
				}
			}
			foreach (Invocation due in invocations.Where(i => i.time <= Time.time).ToArray()) {
				invocations.Remove(due);
				if (due.owner) {
					// A method name the owner lacks is skipped without a word here; Unity logs
					// that the invoked method couldn't be called.
					Call(due.owner, due.method);
				}
			}
			// Any other yielded value, an IEnumerator included, resumes the next frame; Unity runs
			// a yielded IEnumerator as a nested coroutine and waits for it to finish.
			Resume(r => (r.wait is WaitForSeconds && Time.time >= r.resumeTime)
				|| (r.wait is Coroutine && ((Coroutine)r.wait).done)
				|| (!(r.wait is YieldInstruction) && r.frame < frameCount));
			Resume(r => r.wait is WaitForEndOfFrame);
			foreach (KeyValuePair<Object, float> due in delayedDestroys.Where(d => d.Value <= Time.time).ToArray()) {
				delayedDestroys.Remove(due);
				Destroy(due.Key, 0f);
			}
			while (destroyQueue.Count > 0) {
				Object obj = destroyQueue[0];
				destroyQueue.RemoveAt(0);
				DestroyNow(obj);
			}
			Input.EndFrame();
		}

		/// <summary>
		/// One OnGUI pass: layout, then repaint, as Unity sends them.
		/// </summary>
		public static void Repaint()
		{
			// Unity also sends mouse and key events to OnGUI; here only these two passes run.
			foreach (EventType type in new[] { EventType.Layout, EventType.Repaint }) {
				Event.current = new Event { type = type };
				foreach (Behaviour b in LiveBehaviours()) {
					if (b.enabled) {
						Call(b, "OnGUI");
					}
				}
			}
		}

		/// <summary>
		/// Destroys the whole scene (sending OnDisable and OnDestroy) and clears the engine's state;
		/// PlayerPrefs is read again from its file at next use.
		/// </summary>
		public static void Reset()
		{
			foreach (GameObject go in objects.Where(o => o.transform.parent == null).ToArray()) {
				DestroyNow(go);
			}
			objects.Clear();
			routines.Clear();
			invocations.Clear();
			destroyQueue.Clear();
			delayedDestroys.Clear();
			frameCount = 0;
			Time.time = 0f;
			Time.deltaTime = 0f;
			Input.EndFrame();
			Application.Reset();
			PlayerPrefs.Unload();
		}

		static Behaviour[] LiveBehaviours()
		{
			return objects.Where(go => go.activeInHierarchy)
				.SelectMany(go => go.components.OfType<Behaviour>())
				.Where(b => b.awoken && !b.isDestroyed).ToArray();
		}

		static bool IsDestroyPending(Component c)
		{
			if (c.isDestroyPending) {
				return true;
			}
			for (Transform t = c.transform; t != null; t = t.parent) {
				if (t.gameObject.isDestroyPending) {
					return true;
				}
			}
			return false;
		}

		internal static bool IsDestroyPending(GameObject go)
		{
			return IsDestroyPending(go.transform);
		}

		static MethodInfo FindMethod(Type type, string method)
		{
			string key = type.AssemblyQualifiedName + ":" + method;
			MethodInfo found;
			if (!methodCache.TryGetValue(key, out found)) {
				for (Type t = type; t != null && found == null; t = t.BaseType) {
					found = t.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly)
						.FirstOrDefault(m => m.Name == method && m.GetParameters().Length <= 1);
				}
				methodCache[key] = found;
			}
			return found;
		}

		static bool Call(Component c, string method, object value = null)
		{
			MethodInfo m = FindMethod(c.GetType(), method);
			if (m == null) {
				return false;
			}
			ParameterInfo[] parameters = m.GetParameters();
			object[] args = null;
			if (parameters.Length == 1) {
				Type wanted = parameters[0].ParameterType;
				args = new object[] { value == null || wanted.IsInstanceOfType(value) ? value : Convert.ChangeType(value, wanted, System.Globalization.CultureInfo.InvariantCulture) };
			}
			try {
				m.Invoke(m.IsStatic ? null : c, args);
			} catch (TargetInvocationException e) {
				Debug.LogException(e.InnerException);
			}
			return true;
		}

		internal static bool SendMessage(GameObject go, string method, object value, bool requireReceiver)
		{
			bool received = false;
			if (go.activeInHierarchy) {
				foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToArray()) {
					received |= Call(b, method, value);
				}
			}
			if (!received && requireReceiver) {
				Debug.LogError("SendMessage " + method + " has no receiver!");
			}
			return received;
		}

		internal static void Wake(Component c)
		{
			Behaviour b = c as Behaviour;
			if (b == null) {
				return;
			}
			if (!b.awoken) {
				b.awoken = true;
				Call(b, "Awake");
			}
			if (b.enabled && !b.enableCalled && !b.isDestroyed && b.gameObject.activeInHierarchy) {
				b.enableCalled = true;
				Call(b, "OnEnable");
			}
		}

		internal static void EnabledChanged(Behaviour b)
		{
			if (!b.awoken || !b.gameObject.activeInHierarchy) {
				return;
			}
			if (b.enabled && !b.enableCalled) {
				b.enableCalled = true;
				Call(b, "OnEnable");
			} else if (!b.enabled && b.enableCalled) {
				b.enableCalled = false;
				Call(b, "OnDisable");
			}
		}

		internal static void HierarchyChanged(GameObject go, bool wasActive)
		{
			bool isActive = go.activeInHierarchy;
			if (isActive && !wasActive) {
				Activate(go);
			} else if (!isActive && wasActive) {
				Deactivate(go);
			}
		}

		static void Activate(GameObject go)
		{
			foreach (Component c in go.components.ToArray()) {
				if (go.activeInHierarchy) {
					Wake(c);
				}
			}
			foreach (Transform child in go.transform) {
				if (child.gameObject.activeInHierarchy) {
					Activate(child.gameObject);
				}
			}
		}

		static void Deactivate(GameObject go)
		{
			foreach (Component c in go.components.ToArray()) {
				Disable(c);
			}
			foreach (Transform child in go.transform) {
				if (child.gameObject.activeSelf) {
					Deactivate(child.gameObject);
				}
			}
		}

		static void Disable(Component c)
		{
			Behaviour b = c as Behaviour;
			if (b != null && b.enableCalled) {
				b.enableCalled = false;
				Call(b, "OnDisable");
			}
			foreach (Routine r in routines.Where(r => r.owner == (object)c).ToArray()) {
				routines.Remove(r);
				r.handle.done = true;
			}
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator body)
		{
			Routine r = new Routine { owner = owner, body = body, handle = new Coroutine() };
			if (!owner.gameObject.activeInHierarchy) {
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				r.handle.done = true;
				return r.handle;
			}
			routines.Add(r);
			Step(r);
			return r.handle;
		}

		// Runs to the next yield; a nested coroutine that has already finished does not stop it.
		static void Step(Routine r)
		{
			bool more;
			do {
				try {
					more = r.body.MoveNext();
				} catch (Exception e) {
					Debug.LogException(e);
					more = false;
				}
			} while (more && r.body.Current is Coroutine && ((Coroutine)r.body.Current).done);
			if (!more) {
				routines.Remove(r);
				r.handle.done = true;
				return;
			}
			r.wait = r.body.Current;
			r.frame = frameCount;
			WaitForSeconds seconds = r.wait as WaitForSeconds;
			if (seconds != null) {
				r.resumeTime = Time.time + seconds.seconds;
			}
		}

		static void Resume(Func<Routine, bool> isReady)
		{
			foreach (Routine r in routines.ToArray()) {
				if (routines.Contains(r) && isReady(r)) {
					Step(r);
				}
			}
		}

		internal static void Invoke(MonoBehaviour owner, string method, float time)
		{
			invocations.Add(new Invocation { owner = owner, method = method, time = Time.time + time });
		}

		internal static void CancelInvoke(MonoBehaviour owner, string method)
		{
			invocations.RemoveAll(i => i.owner == (object)owner && i.method == method);
		}

		internal static Object FindObjectOfType(Type type)
		{
			return FindObjectsOfType(type).FirstOrDefault();
		}

		internal static Object[] FindObjectsOfType(Type type)
		{
			IEnumerable<GameObject> active = objects.Where(go => go.activeInHierarchy);
			if (type == typeof(GameObject)) {
				return active.ToArray();
			}
			return active.SelectMany(go => go.components).Where(c => type.IsInstanceOfType(c) && !c.isDestroyed).ToArray();
		}

		internal static void Destroy(Object obj, float t)
		{
			if (obj == null) {
				return;
			}
			if (t > 0f) {
				delayedDestroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
			} else if (!obj.isDestroyPending) {
				obj.isDestroyPending = true;
				destroyQueue.Add(obj);
			}
		}

		static void DestroyNow(Object obj)
		{
			if (obj.isDestroyed) {
				return;
			}
			GameObject go = obj as GameObject;
			if (go == null) {
				Component c = (Component)obj;
				if (c is Transform) {
					Debug.LogError("Can't destroy Transform component of '" + c.name + "'.");
					return;
				}
				DestroyComponent(c);
				c.owner.components.Remove(c);
				return;
			}
			foreach (Transform child in go.transform) {
				DestroyNow(child.gameObject);
			}
			// The Transform goes last, so the object stays in its hierarchy during OnDestroy.
			foreach (Component c in go.components.ToArray()) {
				if (!(c is Transform)) {
					DestroyComponent(c);
				}
			}
			if (go.transform.parent != null) {
				go.transform.parent.children.Remove(go.transform);
			}
			go.transform.isDestroyed = true;
			go.isDestroyed = true;
			objects.Remove(go);
		}

		static void DestroyComponent(Component c)
		{
			Disable(c);
			Behaviour b = c as Behaviour;
			if (b != null && b.awoken) {
				Call(b, "OnDestroy");
			}
			invocations.RemoveAll(i => i.owner == (object)c);
			c.isDestroyed = true;
		}

		internal static Object Instantiate(Object original, Vector3? position)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> copies = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			isCloning = true;
			GameObject clone;
			try {
				clone = CloneTree(source, copies);
				foreach (KeyValuePair<Object, Object> pair in copies) {
					if (pair.Key is Component && !(pair.Key is Transform)) {
						CopyFields(pair.Key, pair.Value, pair.Key.GetType(), copies);
					}
				}
			} finally {
				isCloning = false;
			}
			clone.name = source.name + "(Clone)";
			if (position.HasValue) {
				clone.transform.localPosition = position.Value;
			}
			if (clone.activeInHierarchy) {
				Activate(clone);
			}
			return copies[original];
		}

		static GameObject CloneTree(GameObject source, Dictionary<Object, Object> copies)
		{
			GameObject clone = new GameObject(source.name);
			clone.isActive = source.isActive;
			copies[source] = clone;
			copies[source.transform] = clone.transform;
			clone.transform.localPosition = source.transform.localPosition;
			// Only position and scale are copied; Unity's Instantiate copies the rotation as well.
			clone.transform.localScale = source.transform.localScale;
			foreach (Component c in source.components) {
				if (!(c is Transform) && !c.isDestroyed) {
					copies[c] = clone.AddComponent(c.GetType());
				}
			}
			foreach (Transform child in source.transform) {
				CloneTree(child.gameObject, copies).transform.parent = clone.transform;
			}
			return clone;
		}

		// Copies what Unity serializes: public fields and [SerializeField] ones, not [NonSerialized].
		static void CopyFields(object from, object to, Type type, Dictionary<Object, Object> copies)
		{
			for (Type t = type; t != null && t != typeof(Object); t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)) {
					bool serialized = (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsDefined(typeof(NonSerializedAttribute), false) && !f.IsInitOnly;
					if (serialized) {
						f.SetValue(to, CopyValue(f.GetValue(from), copies));
					}
				}
			}
		}

		// References inside the copied tree point to the copies; arrays, lists and serializable
		// classes are copied, everything else is shared.
		static object CopyValue(object value, Dictionary<Object, Object> copies)
		{
			if (value == null || value is string || value.GetType().IsValueType) {
				return value;
			}
			Object obj = value as Object;
			if (!ReferenceEquals(obj, null)) {
				Object copy;
				return copies.TryGetValue(obj, out copy) ? copy : obj;
			}
			Array array = value as Array;
			if (array != null) {
				Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++) {
					copy.SetValue(CopyValue(array.GetValue(i), copies), i);
				}
				return copy;
			}
			IList list = value as IList;
			if (list != null) {
				IList copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list) {
					copy.Add(CopyValue(item, copies));
				}
				return copy;
			}
			if (value.GetType().IsDefined(typeof(SerializableAttribute), false)) {
				object copy = RuntimeHelpers.GetUninitializedObject(value.GetType());
				CopyFields(value, copy, value.GetType(), copies);
				return copy;
			}
			// A field of a type Unity does not serialize, such as a dictionary or a class without
			// [Serializable], ends up sharing the original's object here; in Unity the copy keeps
			// the value its own construction gave it.
			return value;
		}
	}

	public class YieldInstruction
	{
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal bool done;
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}

	public sealed class WaitForFixedUpdate : YieldInstruction
	{
	}
}
