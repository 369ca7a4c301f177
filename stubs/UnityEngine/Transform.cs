// Stand-in for Unity's Transform: the hierarchy (parent, children by index and name) and local /
// world position, rotation and scale. hasChanged is set by every change, as in Unity.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum Space { World, Self }

	public class Transform : Component, IEnumerable
	{
		internal Transform parentField;
		internal readonly List<Transform> children = new List<Transform>();
		Vector3 localPositionField = Vector3.zero;
		Quaternion localRotationField = Quaternion.identity;
		Vector3 localScaleField = Vector3.one;
		public bool hasChanged = true;

		public Transform parent
		{
			get { return parentField; }
			set { SetParent(value); }
		}

		/// <summary>
		/// The local position, rotation and scale are kept, so the world pose moves with the new
		/// parent. Unity's parent setter and SetParent(Transform) keep the world pose instead.
		/// </summary>
		public void SetParent(Transform newParent)
		{
			if (parentField == newParent) return;
			bool was = gameObject.activeInHierarchy;
			if (parentField != null) parentField.children.Remove(this);
			parentField = newParent;
			if (newParent != null) newParent.children.Add(this);
			hasChanged = true;
			if (was != gameObject.activeInHierarchy) Runtime.ActivationChanged(gameObject, !was);
		}

		public int childCount { get { return children.Count; } }
		public int GetChildCount() { return children.Count; }
		public Transform GetChild(int index) { return children[index]; }
		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

		/// <summary>A child by name, or by a path of names joined with '/'.</summary>
		public Transform Find(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				t = t.children.Find(c => c.name == part);
				if (t == null) return null;
			}
			return t;
		}
		public Transform FindChild(string name) { return Find(name); }

		internal IEnumerable<Transform> SelfAndDescendants()
		{
			yield return this;
			foreach (Transform c in children.ToArray())
				foreach (Transform d in c.SelfAndDescendants()) yield return d;
		}

		public Vector3 localPosition { get { return localPositionField; } set { localPositionField = value; hasChanged = true; } }
		public Quaternion localRotation { get { return localRotationField; } set { localRotationField = value; hasChanged = true; } }
		public Vector3 localScale { get { return localScaleField; } set { localScaleField = value; hasChanged = true; } }
		public Vector3 localEulerAngles { get { return localRotationField.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }

		public Quaternion rotation
		{
			get { return parentField == null ? localRotationField : parentField.rotation * localRotationField; }
			set { localRotation = parentField == null ? value : Quaternion.Inverse(parentField.rotation) * value; }
		}

		public Vector3 lossyScale
		{
			get { return parentField == null ? localScaleField : Vector3.Scale(parentField.lossyScale, localScaleField); }
		}

		public Vector3 position
		{
			get { return parentField == null ? localPositionField : parentField.TransformPoint(localPositionField); }
			set { localPosition = parentField == null ? value : parentField.InverseTransformPoint(value); }
		}

		public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 s = lossyScale;
			Vector3 local = Quaternion.Inverse(rotation) * (p - position);
			return new Vector3(s.x == 0 ? 0 : local.x / s.x, s.y == 0 ? 0 : local.y / s.y, s.z == 0 ? 0 : local.z / s.z);
		}
		public Vector3 TransformDirection(Vector3 d) { return rotation * d; }

		public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z), Space.Self); }
		public void Translate(Vector3 translation, Space relativeTo = Space.Self)
		{
			position += relativeTo == Space.Self ? TransformDirection(translation) : translation;
		}

		public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z), Space.Self); }
		public void Rotate(Vector3 eulers, Space relativeTo = Space.Self)
		{
			Quaternion q = Quaternion.Euler(eulers);
			if (relativeTo == Space.Self) localRotation = localRotationField * q;
			else rotation = q * rotation;
		}
	}
}
