// Stand-in for UnityEngine (the engine): GameObject, Component and Behaviour.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool prefab, kept;
		public string tag = "Untagged";
		public int layer;
		public bool activeSelf { get; private set; } = true;
		public Transform transform { get; internal set; }

		public GameObject(string name, params Type[] components) : this(name, false)
		{
			foreach (Type t in components) AddComponent(t);
		}

		internal GameObject(string name, bool prefab)
		{
			this.name = name;
			this.prefab = prefab;
			transform = new Transform { gameObject = this };
			this.components.Add(transform);
			if (!prefab) Host.objects.Add(this);
		}

		// A scene copy of another object, without components (Instantiate adds them).
		internal GameObject(GameObject from)
		{
			name = from.name;
			tag = from.tag;
			layer = from.layer;
			activeSelf = from.activeSelf;
			Host.objects.Add(this);
		}

		// Scene objects outside a scene builder get Awake and OnEnable at once.
		internal bool Live => !prefab && !destroyed && !Host.building;

		public bool activeInHierarchy => activeSelf && (transform.parentT is null || transform.parentT.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			if (activeSelf == value) return;
			bool was = activeInHierarchy;
			activeSelf = value;
			if (!Live) return;
			if (was && !value) Host.Deactivate(this);
			else if (!was && activeInHierarchy) Host.Activate(this);
		}

		public bool CompareTag(string t) => tag == t;

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		/// <summary>
		/// Internal here, while Unity's GetComponent(Type) is public to scripts.
		/// </summary>
		internal Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);

		// Depth first over this object and its children, active objects only.
		public T GetComponentInChildren<T>()
		{
			if (!activeInHierarchy) return default;
			T found = GetComponent<T>();
			foreach (Transform child in transform.children)
				if (found == null) found = child.gameObject.GetComponentInChildren<T>();
			return found;
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public Component AddComponent(Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (Type need in r.types)
					if (GetComponent(need) is null) AddComponent(need);
			if (type == typeof(RectTransform)) return transform = transform.ToRect();
			var c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			if (Live && activeInHierarchy && c is MonoBehaviour m) Host.Wake(m);
			return c;
		}

		/// <summary>
		/// Matches the whole name only; Unity's GameObject.Find also takes a path with '/' and
		/// walks the hierarchy by it.
		/// </summary>
		public static GameObject Find(string name) => Host.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);

		// Calls the named method (0 or 1 parameter, any access) on every script of an active object.
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool received = false;
			if (activeInHierarchy && !destroyed)
				foreach (Component c in components.ToArray())
				{
					var m = c is MonoBehaviour && !c.Dead ? Host.Method(c.GetType(), methodName, 1) : null;
					if (m == null) continue;
					received = true;
					Host.Call(c, m, value);
				}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		internal override bool Dead => destroyed || gameObject.destroyed;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public bool CompareTag(string t) => gameObject.tag == t;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
			=> gameObject.SendMessage(methodName, value, options);
	}

	public class Behaviour : Component
	{
		bool on = true;
		public bool enabled
		{
			get => on;
			set
			{
				if (on == value) return;
				on = value;
				if (this is MonoBehaviour m && m.awoken && gameObject.Live && gameObject.activeInHierarchy)
				{
					if (value) Host.Wake(m);
					else Host.Sleep(m, false);
				}
			}
		}
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public readonly Type[] types;
		/// <summary>
		/// Takes any number of types here; Unity's RequireComponent constructors take one, two or
		/// three.
		/// </summary>
		public RequireComponent(params Type[] types) { this.types = types; }
	}
}
