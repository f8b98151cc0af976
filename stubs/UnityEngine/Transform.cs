// Stand-in for UnityEngine (the engine): Transform and RectTransform. World position is the parent's plus the local one;
// rotation and scale do not carry to children (lossyScale multiplies the scales).
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		internal Transform parentT;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Vector3 position
		{
			// World position here only adds the parents' positions; Unity also applies each
			// parent's rotation and scale.
			get => parentT is null ? localPosition : parentT.position + localPosition;
			set => localPosition = parentT is null ? value : value - parentT.position;
		}

		/// <summary>
		/// Returns the local rotation alone; Unity's rotation combines it with every parent's
		/// rotation.
		/// </summary>
		public Quaternion rotation { get => localRotation; set => localRotation = value; }

		public Vector3 lossyScale
		{
			get
			{
				Vector3 p = parentT is null ? Vector3.one : parentT.lossyScale;
				return new Vector3(p.x * localScale.x, p.y * localScale.y, p.z * localScale.z);
			}
		}

		public Transform parent { get => parentT; set => SetParent(value, true); }

		public void SetParent(Transform p, bool worldPositionStays = true)
		{
			if (ReferenceEquals(p, parentT)) return;
			bool was = gameObject.activeInHierarchy;
			Vector3 world = position;
			parentT?.children.Remove(this);
			parentT = p;
			p?.children.Add(this);
			if (worldPositionStays) position = world;
			if (p != null && p.gameObject.prefab && !gameObject.prefab) Host.MakePrefab(gameObject);
			if (!gameObject.Live) return;
			if (was && !gameObject.activeInHierarchy) Host.Deactivate(gameObject);
			else if (!was && gameObject.activeInHierarchy) Host.Activate(gameObject);
		}

		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];

		// A direct child by name ("a/b" walks down).
		public Transform Find(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/'))
			{
				t = t.children.Find(c => c.name == part);
				if (t is null) return null;
			}
			return t;
		}

		// Swaps this transform for a RectTransform in place (AddComponent<RectTransform>).
		internal RectTransform ToRect()
		{
			var r = new RectTransform { gameObject = gameObject, localPosition = localPosition, localRotation = localRotation, localScale = localScale, parentT = parentT, children = children };
			children.ForEach(c => c.parentT = r);
			if (!(parentT is null)) parentT.children[parentT.children.IndexOf(this)] = r;
			gameObject.components[gameObject.components.IndexOf(this)] = r;
			destroyed = true;
			return r;
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta = new Vector2(100, 100);
	}
}
