// Stand-in for the Unity engine (not rebuilt: objects, messages, time; no renderer, no sound output, no collision detection): transforms.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	// World position = parent's position + localPosition (parent rotation and scale are not applied to positions).
	public class Transform : Component, IEnumerable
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
		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
		public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }
		public Transform parent { get => par; set => SetParent(value); }
		public Transform root => par == null ? this : par.root;
		public int childCount => kids.Count;
		public Transform GetChild(int i) => kids[i];
		public void SetParent(Transform p) => SetParent(p, true);
		public void SetParent(Transform p, bool worldPositionStays)
		{
			var wp = position; var wr = rotation;
			SetParentRaw(p);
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
		public int GetSiblingIndex() => par == null ? 0 : par.kids.IndexOf(this);
		public void SetSiblingIndex(int i) { if (par == null) return; par.kids.Remove(this); par.kids.Insert(System.Math.Min(i, par.kids.Count), this); }
		public void SetAsFirstSibling() => SetSiblingIndex(0);
		public void SetAsLastSibling() => SetSiblingIndex(int.MaxValue);
		public void Rotate(float x, float y, float z) => localRotation = localRotation * Quaternion.Euler(x, y, z);
		public void Rotate(Vector3 e) => Rotate(e.x, e.y, e.z);
		public void Translate(Vector3 v) => position += rotation * v;
		public void Translate(float x, float y, float z) => Translate(new Vector3(x, y, z));
		public IEnumerator GetEnumerator() => kids.ToArray().GetEnumerator();
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta = new Vector2(100, 100);
	}
}
