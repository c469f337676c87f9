// Stand-in for Unity's Transform: position, rotation and scale in a parent hierarchy.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Transform : Component
	{
		[NonSerialized] internal readonly List<Transform> children = new List<Transform>();
		[NonSerialized] Transform parentTrans;
		Vector3 localPos;
		Quaternion localRot = Quaternion.identity;
		Vector3 scale = Vector3.one;

		internal void CopyFrom(Transform other)
		{
			localPos = other.localPos;
			localRot = other.localRot;
			scale = other.scale;
			parentTrans = other.parentTrans;
			children.AddRange(other.children);
			foreach (Transform c in children) c.parentTrans = this;
			if (parentTrans != null) parentTrans.children[parentTrans.children.IndexOf(other)] = this;
		}

		public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
		public Quaternion localRotation { get { return localRot; } set { localRot = value.Normalized(); } }
		public Vector3 localScale { get { return scale; } set { scale = value; } }
		public Vector3 lossyScale { get { return parentTrans == null ? scale : Vector3.Scale(parentTrans.lossyScale, scale); } }

		public Vector3 position
		{
			get { return parentTrans == null ? localPos : parentTrans.TransformPoint(localPos); }
			set { localPos = parentTrans == null ? value : parentTrans.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return parentTrans == null ? localRot : parentTrans.rotation * localRot; }
			set { localRot = parentTrans == null ? value.Normalized() : Quaternion.Inverse(parentTrans.rotation) * value.Normalized(); }
		}

		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }

		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 local = Quaternion.Inverse(rotation) * (p - position);
			Vector3 s = lossyScale;
			return new Vector3(s.x != 0 ? local.x / s.x : 0, s.y != 0 ? local.y / s.y : 0, s.z != 0 ? local.z / s.z : 0);
		}

		public Transform parent { get { return parentTrans; } set { SetParent(value, true); } }

		public Transform root { get { return parentTrans == null ? this : parentTrans.root; } }

		public int childCount { get { return children.Count; } }

		public Transform GetChild(int index) { return children[index]; }

		/// <summary>
		/// Only a direct child with exactly that name is found. Unity's Transform.Find also accepts
		/// a slash-separated path to reach deeper descendants.
		/// </summary>
		public Transform FindChild(string name) { return children.FirstOrDefault(c => c.name == name); }

		public void SetParent(Transform parent) { SetParent(parent, true); }

		public void SetParent(Transform parent, bool worldPositionStays)
		{
			bool wasActive = gameObject.activeInHierarchy;
			bool wasInScene = gameObject.inScene;
			Vector3 pos = position;
			Quaternion rot = rotation;
			AttachTo(parent);
			if (worldPositionStays) {
				position = pos;
				rotation = rot;
			}
			if (Host.loading) return;
			if (gameObject.activeInHierarchy && (!wasActive || !wasInScene)) gameObject.Activate();
			else if (wasActive && !gameObject.activeInHierarchy) {
				foreach (Component c in GetComponentsInChildren<Component>(true)) c.Sleep();
			}
		}

		internal void AttachTo(Transform parent)
		{
			if (parentTrans != null) parentTrans.children.Remove(this);
			parentTrans = parent;
			if (parent != null) parent.children.Add(this);
		}

		public void LookAt(Vector3 worldPosition) { rotation = Quaternion.LookRotation(worldPosition - position); }

		public void Rotate(Vector3 eulers) { localRotation = localRot * Quaternion.Euler(eulers.x, eulers.y, eulers.z); }

		internal IEnumerable<Transform> SelfAndDescendants(bool includeInactive)
		{
			if (!includeInactive && !gameObject.activeInHierarchy) yield break;
			yield return this;
			foreach (Transform child in children.ToArray())
				foreach (Transform t in child.SelfAndDescendants(includeInactive)) yield return t;
		}

		public new T GetComponentInChildren<T>() { return GetComponentsInChildren<T>(false).FirstOrDefault(); }

		public new T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			return SelfAndDescendants(includeInactive).SelectMany(t => t.gameObject.GetComponents<T>()).ToArray();
		}

		public new T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
	}
}
