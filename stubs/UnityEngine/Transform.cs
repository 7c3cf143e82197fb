// Stand-in for the engine's Transform and RectTransform: a parent chain of translate, rotate and
// scale. Anchors are not modelled: a UI object's world position is its screen position in pixels.
using System.Collections.Generic;
using StandIn;

namespace UnityEngine
{
	public class Transform : Component
	{
		internal Transform parentT;
		internal readonly List<Transform> children = new List<Transform>();
		Vector3 localPos = Vector3.zero;
		Quaternion localRot = Quaternion.identity;
		Vector3 localScl = Vector3.one;

		public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
		public Quaternion localRotation { get { return localRot; } set { localRot = value; } }
		public Vector3 localScale { get { return localScl; } set { localScl = value; } }

		public Vector3 position
		{
			get { return parentT == null ? localPos : parentT.TransformPoint(localPos); }
			set { localPos = parentT == null ? value : parentT.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return parentT == null ? localRot : parentT.rotation * localRot; }
			set { localRot = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value; }
		}
		public Vector3 lossyScale
		{
			get { return parentT == null ? localScl : Mul(parentT.lossyScale, localScl); }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 localEulerAngles { get { return localRot.eulerAngles; } set { localRot = Quaternion.Euler(value); } }
		public Vector3 up { get { return rotation * Vector3.up; } }

		public Vector3 TransformPoint(Vector3 p) { return position + rotation * Mul(lossyScale, p); }
		public Vector3 InverseTransformPoint(Vector3 p) { return Div(Quaternion.Inverse(rotation) * (p - position), lossyScale); }

		internal static Vector3 Mul(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
		static Vector3 Div(Vector3 a, Vector3 b) { return new Vector3(b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z); }

		public Transform parent { get { return parentT; } set { SetParent(value); } }
		internal Transform root { get { Transform x = this; while (x.parentT != null) x = x.parentT; return x; } }
		public int childCount { get { return children.Count; } }
		/// <summary>
		/// An index out of range throws the list's ArgumentOutOfRangeException here; Unity throws a
		/// UnityException.
		/// </summary>
		public Transform GetChild(int index) { return children[index]; }

		public void SetParent(Transform p)
		{
			if (p == parentT) return;
			Vector3 pos = position, scale = lossyScale;
			Quaternion rot = rotation;
			bool was = gameObject.activeInHierarchy;
			Engine.Unlink(this);
			parentT = p;
			Engine.Link(this, -1);
			position = pos;
			rotation = rot;
			localScl = p == null ? scale : Div(scale, p.lossyScale);
			Engine.HierarchyChanged(gameObject, was);
		}

		public Transform Find(string path)
		{
			Transform x = this;
			foreach (string part in path.Split('/'))
			{
				Transform found = null;
				foreach (Transform c in x.children) if (c.name == part) { found = c; break; }
				if (found == null) return null;
				x = found;
			}
			return x;
		}

		List<Transform> Siblings { get { return parentT != null ? parentT.children : Engine.roots; } }
		public int GetSiblingIndex() { return Siblings.IndexOf(this); }
		public void SetSiblingIndex(int index)
		{
			List<Transform> list = Siblings;
			list.Remove(this);
			list.Insert(System.Math.Max(0, System.Math.Min(index, list.Count)), this);
		}
		public void SetAsLastSibling() { SetSiblingIndex(int.MaxValue); }
	}

	public sealed class RectTransform : Transform
	{
		public Vector2 sizeDelta = new Vector2(100, 100);
		public Vector2 pivot = new Vector2(0.5f, 0.5f);

		/// <summary>
		/// Built from sizeDelta and pivot only; in Unity, rect.size equals sizeDelta only when the
		/// anchors meet at one point.
		/// </summary>
		public Rect rect { get { return new Rect(-pivot.x * sizeDelta.x, -pivot.y * sizeDelta.y, sizeDelta.x, sizeDelta.y); } }

		// The screen rectangle this object covers: world position, rect and lossy scale; rotation ignored.
		internal Rect ScreenRect
		{
			get
			{
				Vector3 p = position, s = lossyScale;
				Rect r = rect;
				float x1 = p.x + r.x * s.x, x2 = p.x + (r.x + r.width) * s.x;
				float y1 = p.y + r.y * s.y, y2 = p.y + (r.y + r.height) * s.y;
				return new Rect(Mathf.Min(x1, x2), Mathf.Min(y1, y2), Mathf.Abs(x2 - x1), Mathf.Abs(y2 - y1));
			}
		}
	}
}
