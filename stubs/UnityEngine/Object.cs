// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component,
// Behaviour, MonoBehaviour, Transform). Unity is the host and cannot run here; EngineLoop does its
// part: lifecycle messages, coroutines, Invoke, SendMessage, Instantiate and destruction.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Each GameObject registers itself in EngineLoop.objects when it is built and holds its own
	/// Transform as its first component. AddComponent first adds any missing RequireComponent
	/// types. It wakes the new component only when the object is active and not being cloned.
	/// SetActive and reparenting pass the previous activeInHierarchy to
	/// EngineLoop.HierarchyChanged.
	/// </summary>
	public class Object
	{
		string objectName = "";
		internal bool isDestroyed;
		internal bool isDestroyPending;

		public virtual string name {
			get { return objectName; }
			set { objectName = value; }
		}

		public override string ToString()
		{
			return name + " (" + GetType().FullName + ")";
		}

		// A destroyed object compares equal to null and is false as a bool, as in Unity.
		static bool IsNull(Object o)
		{
			return ReferenceEquals(o, null) || o.isDestroyed;
		}

		public static bool operator ==(Object a, Object b)
		{
			if (IsNull(a) || IsNull(b)) {
				return IsNull(a) && IsNull(b);
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public static implicit operator bool(Object o)
		{
			return !IsNull(o);
		}

		public override bool Equals(object other)
		{
			return other == null ? IsNull(this) : ReferenceEquals(this, other);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public static void Destroy(Object obj)
		{
			EngineLoop.Destroy(obj, 0f);
		}

		public static void Destroy(Object obj, float t)
		{
			EngineLoop.Destroy(obj, t);
		}

		public static Object Instantiate(Object original)
		{
			return EngineLoop.Instantiate(original, null);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			// The rotation is ignored in this stub, unlike Unity, which gives the copy that
			// rotation; only the position reaches EngineLoop.
			return EngineLoop.Instantiate(original, position);
		}

		public static Object FindObjectOfType(Type type)
		{
			return EngineLoop.FindObjectOfType(type);
		}

		/// <summary>
		/// Every active GameObject, or every component of the type on one.
		/// </summary>
		public static Object[] FindObjectsOfType(Type type)
		{
			return EngineLoop.FindObjectsOfType(type);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			// There is one scene, so nothing is ever unloaded.
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool isActive = true;
		internal bool isPrefab;
		readonly Transform ownTransform;

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name)
		{
			this.name = name;
			ownTransform = new Transform();
			ownTransform.owner = this;
			components.Add(ownTransform);
			EngineLoop.objects.Add(this);
		}

		public Transform transform {
			get { return ownTransform; }
		}

		public bool activeSelf {
			get { return isActive; }
		}

		public bool activeInHierarchy {
			get {
				if (!isActive || isDestroyed) {
					return false;
				}
				Transform parent = ownTransform.parent;
				return parent == null ? !isPrefab : parent.gameObject.activeInHierarchy;
			}
		}

		public void SetActive(bool value)
		{
			if (value == isActive) {
				return;
			}
			bool wasActive = activeInHierarchy;
			isActive = value;
			EngineLoop.HierarchyChanged(this, wasActive);
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type)
		{
			foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true)) {
				if (GetComponent(required.m_Type0) == null) {
					AddComponent(required.m_Type0);
				}
			}
			Component component = (Component)Activator.CreateInstance(type, true);
			component.owner = this;
			components.Add(component);
			if (activeInHierarchy && !EngineLoop.isCloning) {
				EngineLoop.Wake(component);
			}
			return component;
		}

		public T GetComponent<T>() where T : Component
		{
			return (T)GetComponent(typeof(T));
		}

		public Component GetComponent(Type type)
		{
			return components.Find(c => type.IsInstanceOfType(c) && !c.isDestroyed);
		}

		public T[] GetComponents<T>() where T : Component
		{
			return components.OfType<T>().Where(c => !c.isDestroyed).ToArray();
		}

		public T[] GetComponentsInChildren<T>() where T : Component
		{
			List<T> found = new List<T>();
			CollectInChildren(this, found);
			return found.ToArray();
		}

		static void CollectInChildren<T>(GameObject go, List<T> found) where T : Component
		{
			if (!go.activeInHierarchy) {
				return;
			}
			foreach (Component c in go.components) {
				if (c is T && !c.isDestroyed) {
					found.Add((T)c);
				}
			}
			foreach (Transform child in go.transform) {
				CollectInChildren(child.gameObject, found);
			}
		}

		public void SendMessage(string methodName)
		{
			EngineLoop.SendMessage(this, methodName, null, true);
		}

		public void SendMessage(string methodName, object value)
		{
			EngineLoop.SendMessage(this, methodName, value, true);
		}

		public void SendMessageUpwards(string methodName, object value)
		{
			bool received = false;
			for (Transform t = transform; t != null; t = t.parent) {
				received |= EngineLoop.SendMessage(t.gameObject, methodName, value, false);
			}
			if (!received) {
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
			}
		}

		/// <summary>
		/// Only a whole name matches in this stub, while Unity also takes a path of names split by
		/// slashes to find a child.
		/// </summary>
		public static GameObject Find(string name)
		{
			return EngineLoop.objects.Find(go => go.name == name && go.activeInHierarchy);
		}
	}

	public class Component : Object
	{
		internal GameObject owner;

		public GameObject gameObject {
			get { return owner; }
		}

		public Transform transform {
			get { return owner.transform; }
		}

		public override string name {
			get { return owner.name; }
			set { owner.name = value; }
		}

		public Collider collider {
			get { return GetComponent<Collider>(); }
		}

		public Animation animation {
			get { return GetComponent<Animation>(); }
		}

		public T GetComponent<T>() where T : Component
		{
			return owner.GetComponent<T>();
		}

		public Component GetComponent(Type type)
		{
			return owner.GetComponent(type);
		}

		public T[] GetComponentsInChildren<T>() where T : Component
		{
			return owner.GetComponentsInChildren<T>();
		}

		public void SendMessage(string methodName, object value)
		{
			owner.SendMessage(methodName, value);
		}

		public void SendMessageUpwards(string methodName, object value)
		{
			owner.SendMessageUpwards(methodName, value);
		}
	}

	public class Behaviour : Component
	{
		[SerializeField] bool isEnabled = true;
		internal bool awoken;
		internal bool enableCalled;
		internal bool started;

		public bool enabled {
			get { return isEnabled; }
			set {
				if (isEnabled != value) {
					isEnabled = value;
					EngineLoop.EnabledChanged(this);
				}
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return EngineLoop.StartCoroutine(this, routine);
		}

		public void Invoke(string methodName, float time)
		{
			EngineLoop.Invoke(this, methodName, time);
		}

		public void CancelInvoke(string methodName)
		{
			EngineLoop.CancelInvoke(this, methodName);
		}
	}

	public class Transform : Component, IEnumerable
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get; set; }
		public Vector3 localScale { get; set; } = Vector3.one;

		public Transform parent {
			get { return parentTransform; }
			set {
				if (parentTransform == value) {
					return;
				}
				bool wasActive = gameObject.activeInHierarchy;
				if (parentTransform != null) {
					parentTransform.children.Remove(this);
				}
				parentTransform = value;
				if (value != null) {
					value.children.Add(this);
				}
				EngineLoop.HierarchyChanged(gameObject, wasActive);
			}
		}

		public int childCount {
			get { return children.Count; }
		}

		public Transform GetChild(int index)
		{
			return children[index];
		}

		public IEnumerator GetEnumerator()
		{
			return children.ToArray().GetEnumerator();
		}
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0;

		/// <summary>
		/// Only one required type can be given here; Unity's attribute also has constructors that
		/// take two or three types.
		/// </summary>
		public RequireComponent(Type requiredComponent)
		{
			m_Type0 = requiredComponent;
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute
	{
	}
}
