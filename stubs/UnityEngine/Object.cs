// Stand-in for UnityEngine (the engine): Object, with Unity's null semantics, Instantiate, Destroy and DontDestroyOnLoad.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string objectName = "";
		internal bool destroyed;
		internal virtual bool Dead => destroyed;
		public virtual string name { get => objectName; set => objectName = value; }

		// A destroyed object compares equal to null, as in Unity.
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = a is null || a.Dead, bNull = b is null || b.Dead;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => !(o is null) && !o.Dead;
		public override bool Equals(object o) => o is Object x ? this == x : o is null && Dead;
		public override int GetHashCode() => base.GetHashCode();
		public override string ToString() => name + " (" + GetType().Name + ")";

		public static T Instantiate<T>(T original) where T : Object => Instantiate(original, null);

		// Copies the object's tree and components; references inside the copy point at the copy.
		public static T Instantiate<T>(T original, Transform parent) where T : Object
		{
			GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
			var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject copy = CopyTree(source, map);
			foreach (Object o in map.Values)
				if (o is Component c && !(c is Transform)) Remap(c, map);
			copy.name = source.name + "(Clone)";
			if (parent is null) copy.transform.localPosition = source.transform.position;
			else copy.transform.SetParent(parent, false);
			if (!Host.building && copy.activeInHierarchy) Host.Activate(copy);
			return (T)map[original];
		}

		static GameObject CopyTree(GameObject g, Dictionary<Object, Object> map)
		{
			var c = new GameObject(g);
			map[g] = c;
			foreach (Component k in g.components)
			{
				// MemberwiseClone copies every field, private and unserialized ones too, whereas
				// Unity's copy carries only serialized fields and the rest take their initial
				// values.
				var n = (Component)k.MemberwiseClone();
				n.gameObject = c;
				if (n is MonoBehaviour m) m.ResetLifecycle();
				if (n is Transform t) { t.children = new List<Transform>(); t.parentT = null; c.transform = t; }
				c.components.Add(n);
				map[k] = n;
			}
			foreach (Transform child in g.transform.children)
			{
				GameObject cc = CopyTree(child.gameObject, map);
				cc.transform.parentT = c.transform;
				c.transform.children.Add(cc.transform);
			}
			return c;
		}

		static void Remap(Component c, Dictionary<Object, Object> map)
		{
			object Map(object v) => v is Object o && map.TryGetValue(o, out Object n) ? n : v;
			for (Type t = c.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				{
					object v = f.GetValue(c);
					if (v is Array a)
					{
						var b = (Array)a.Clone();
						for (int i = 0; i < b.Length; i++) b.SetValue(Map(b.GetValue(i)), i);
						f.SetValue(c, b);
					}
					else if (v is IList l && v.GetType().IsGenericType)
					{
						var copy = (IList)Activator.CreateInstance(v.GetType(), v);
						for (int i = 0; i < copy.Count; i++) copy[i] = Map(copy[i]);
						f.SetValue(c, copy);
					}
					else if (v is IDictionary && v.GetType().IsGenericType) f.SetValue(c, Activator.CreateInstance(v.GetType(), v));
					else if (v is Object) f.SetValue(c, Map(v));
				}
		}

		/// <summary>
		/// Destruction happens at once, so the object is gone and equals null on the very next
		/// line, whereas Unity defers it to the end of the current frame.
		/// </summary>
		public static void Destroy(Object obj)
		{
			if (obj is GameObject g) Host.Kill(g);
			else if (obj is Component c && !c.destroyed)
			{
				if (c is MonoBehaviour m) Host.Remove(m);
				c.gameObject.components.Remove(c);
				c.destroyed = true;
			}
			else if (!(obj is null)) obj.destroyed = true;
		}

		// The first one on an active scene object.
		public static T FindObjectOfType<T>() where T : Object
		{
			foreach (GameObject g in Host.objects)
				if (g.activeInHierarchy && g.GetComponent<T>() is T found) return found;
			return null;
		}

		public static void DontDestroyOnLoad(Object target)
		{
			Transform t = (target as GameObject ?? ((Component)target).gameObject).transform;
			while (!(t.parentT is null)) t = t.parentT;
			t.gameObject.kept = true;
		}
	}
}
