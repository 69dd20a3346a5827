// Part of the plain stand-in for the Unity engine: Transform (hierarchy and local/world position, rotation and scale).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform _parent;
		public Vector3 localPosition { get; set; }
		public Quaternion localRotation { get; set; } = Quaternion.identity;
		public Vector3 localScale { get; set; } = Vector3.one;

		internal Transform() { }
		internal void Adopt(Transform child) { child._parent = this; children.Add(child); }

		public Transform parent { get => _parent; set => SetParent(value, true); }
		public Transform root { get { var t = this; while (t._parent != null) t = t._parent; return t; } }
		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];
		public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();

		public Transform Find(string n)
		{
			var t = this;
			foreach (var part in n.Split('/'))
			{
				Transform next = null;
				foreach (var c in t.children) if (c.go.name == part && !c.Dead) { next = c; break; }
				if (next == null) return null;
				t = next;
			}
			return t;
		}

		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (p == _parent) return;
			Vector3 pos = position, scale = lossyScale;
			Quaternion rot = rotation;
			if (_parent != null) _parent.children.Remove(this); else Engine.RemoveRoot(go);
			_parent = p;
			if (p != null) p.children.Add(this); else { go.inScene = true; Engine.AddRoot(go); }
			if (worldPositionStays)
			{
				position = pos;
				rotation = rot;
				var ps = p == null ? Vector3.one : p.lossyScale;
				localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
			}
			Engine.Sync(go);
		}
		static float Div(float a, float b) => b == 0 ? a : a / b;

		// the local matrix (TRS) of this transform applied to a point, and its inverse
		Vector3 Local(Vector3 v) => localPosition + localRotation * Vector3.Scale(localScale, v);
		Vector3 InverseLocal(Vector3 v)
		{
			var r = Quaternion.Inverse(localRotation) * (v - localPosition);
			return new Vector3(Div(r.x, localScale.x), Div(r.y, localScale.y), Div(r.z, localScale.z));
		}
		public Vector3 TransformPoint(Vector3 v) { v = Local(v); return _parent == null ? v : _parent.TransformPoint(v); }
		public Vector3 InverseTransformPoint(Vector3 v) => InverseLocal(_parent == null ? v : _parent.InverseTransformPoint(v));

		public Vector3 position
		{
			get => _parent == null ? localPosition : _parent.TransformPoint(localPosition);
			set => localPosition = _parent == null ? value : _parent.InverseTransformPoint(value);
		}
		public Quaternion rotation
		{
			get => _parent == null ? localRotation : _parent.rotation * localRotation;
			set => localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value;
		}
		public Vector3 lossyScale => _parent == null ? localScale : Vector3.Scale(_parent.lossyScale, localScale);
		/// <summary>
		/// There is only a setter, so localEulerAngles cannot be read back as it can in Unity.
		/// </summary>
		public Vector3 localEulerAngles { set => localRotation = Quaternion.Euler(value); }

		public void Translate(Vector3 translation) => position += rotation * translation;
		public void Translate(float x, float y, float z) => Translate(new Vector3(x, y, z));
	}
}
