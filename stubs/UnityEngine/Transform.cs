// Stand-in for the Unity engine (not rebuilt: objects, messages, time; no renderer, no sound output, no collision detection): transforms.
using System.Collections.Generic;

namespace UnityEngine
{
	// World position = parent's position + localPosition (parent rotation and scale are not applied to positions).
	public class Transform : Component
	{
		internal Transform par;
		internal List<Transform> kids = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;
		public Vector3 position
		{
			get => par == null ? localPosition : par.position + localPosition;
			set => localPosition = par == null ? value : value - par.position;
		}
		public Quaternion rotation
		{
			get => par == null ? localRotation : par.rotation * localRotation;
			set => localRotation = par == null ? value : Quaternion.Inverse(par.rotation) * value;
		}
		public Vector3 eulerAngles => rotation.eulerAngles;
		public Transform parent => par;
		public Transform root => par == null ? this : par.root;
		public Transform GetChild(int i) => kids[i];
		public void SetParent(Transform p, bool worldPositionStays)
		{
			var wp = position; var wr = rotation;
			SetParentRaw(p);
			// World scale is not restored here, unlike Unity, whose SetParent with
			// worldPositionStays also changes localScale to keep the world scale.
			if (worldPositionStays) { position = wp; rotation = wr; }
			Engine.RefreshTree(go);
		}
		internal void SetParentRaw(Transform p) { par?.kids.Remove(this); par = p; p?.kids.Add(this); }
		public Transform Find(string n)
		{
			var t = this;
			foreach (var s in n.Split('/')) { t = t.kids.Find(k => k.name == s); if (t == null) return null; }
			return t;
		}
		public void SetAsFirstSibling() { if (par == null) return; par.kids.Remove(this); par.kids.Insert(0, this); }
		public void Rotate(float x, float y, float z) => localRotation = localRotation * Quaternion.Euler(x, y, z);
		public void Translate(Vector3 v) => position += rotation * v;
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta = new Vector2(100, 100);
	}
}
