// Stand-in for UnityEngine.Transform (Unity engine): the hierarchy (parent, children in sibling order, Find by path)
// and local/world position, rotation and scale.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal readonly List<Transform> _children = new List<Transform>();
		Transform _parent;

		public Vector3 localPosition { get; set; }
		public Quaternion localRotation { get; set; } = Quaternion.identity;
		public Vector3 localScale { get; set; } = Vector3.one;

		public Transform parent { get { return _parent; } set { SetParent(value); } }
		public Transform root { get { return _parent == null ? this : _parent.root; } }
		public int childCount { get { return _children.Count; } }

		public Vector3 position
		{
			get { return _parent == null ? localPosition : _parent.TransformPoint(localPosition); }
			set { localPosition = _parent == null ? value : _parent.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return _parent == null ? localRotation : _parent.rotation * localRotation; }
			set { localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
		public Vector3 lossyScale { get { return _parent == null ? localScale : Vector3.Scale(_parent.lossyScale, localScale); } }

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 v = localPosition + localRotation * Vector3.Scale(localScale, p);
			return _parent == null ? v : _parent.TransformPoint(v);
		}

		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 v = Quaternion.Inverse(localRotation) * ((_parent == null ? p : _parent.InverseTransformPoint(p)) - localPosition);
			return new Vector3(Div(v.x, localScale.x), Div(v.y, localScale.y), Div(v.z, localScale.z));
		}

		static float Div(float a, float b) { return b == 0f ? 0f : a / b; }

		public void Rotate(Vector3 axis, float angle) { localRotation = localRotation * Quaternion.AngleAxis(angle, axis.normalized); }

		public void SetParent(Transform parent) { SetParent(parent, true); }

		public void SetParent(Transform parent, bool worldPositionStays)
		{
			Vector3 pos = position;
			Quaternion rot = rotation;
			Vector3 scale = lossyScale;
			bool was = gameObject.activeInHierarchy;
			SetParentRaw(parent);
			if (worldPositionStays)
			{
				position = pos;
				rotation = rot;
				Vector3 ps = parent == null ? Vector3.one : parent.lossyScale;
				localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
			}
			GameObject.Activate(gameObject, was);
		}

		internal void SetParentRaw(Transform parent)
		{
			_parent?._children.Remove(this);
			_parent = parent;
			parent?._children.Add(this);
		}

		public Transform GetChild(int index) { return _children[index]; }

		public Transform Find(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/'))
			{
				t = t._children.FirstOrDefault(c => c.name == part);
				if (t == null) return null;
			}
			return t;
		}

		public void SetSiblingIndex(int index)
		{
			// Does nothing for a root transform in this stub; Unity reorders the scene's root
			// objects instead.
			if (_parent == null) return;
			_parent._children.Remove(this);
			_parent._children.Insert(Mathf.Clamp(index, 0, _parent._children.Count), this);
		}

		public void SetAsFirstSibling() { SetSiblingIndex(0); }
		public void SetAsLastSibling() { SetSiblingIndex(int.MaxValue); }

		/// <summary>
		/// Walks a copy of the children, so reparenting or destroying a child during the loop skips
		/// none of them; Unity's enumerator instead reads the live children by index.
		/// </summary>
		public IEnumerator GetEnumerator() { return _children.ToList().GetEnumerator(); }
	}
}
