// Stand-in for the Unity engine (not Unity's code): a game object's place in the hierarchy.
using System.Collections.Generic;
using System.Collections;

namespace UnityEngine
{
	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();
		private Transform _parent;
		private Quaternion _localRotation = Quaternion.identity;
		private Vector3 _localScale = Vector3.one;

		public Transform parent
		{
			get { return _parent; }
			set { SetParent(value); }
		}

		public Quaternion rotation
		{
			get { return _parent != null ? _parent.rotation * _localRotation : _localRotation; }
			set { _localRotation = _parent != null ? Quaternion.Inverse(_parent.rotation) * value : value; }
		}

		public Quaternion localRotation
		{
			get { return _localRotation; }
			set { _localRotation = value; }
		}

		public Vector3 localScale
		{
			get { return _localScale; }
			set { _localScale = value; }
		}

		public void SetParent(Transform newParent)
		{
			Vector3 worldPosition = position;
			Quaternion worldRotation = rotation;
			Reparent(newParent);
			position = worldPosition;
			rotation = worldRotation;
		}

		private void Reparent(Transform newParent)
		{
			bool active = gameObject.transform == this && gameObject.activeInHierarchy;
			if (_parent != null)
			{
				_parent.children.Remove(this);
			}
			_parent = newParent;
			if (newParent != null)
			{
				newParent.children.Add(this);
			}
			if (gameObject.transform == this)
			{
				gameObject.HierarchyChanged(active);
			}
		}

		public int childCount
		{
			get { return children.Count; }
		}

		public Transform GetChild(int index)
		{
			return children[index];
		}

		public Vector3 forward
		{
			get { return rotation * Vector3.forward; }
		}

		public Vector3 right
		{
			get { return rotation * Vector3.right; }
		}

		public IEnumerator GetEnumerator()
		{
			return children.ToArray().GetEnumerator();
		}

		public Vector3 lossyScale
		{
			get
			{
				Vector3 scale = localScale;
				for (Transform node = parent; node != null; node = node.parent)
				{
					scale = new Vector3(scale.x * node.localScale.x, scale.y * node.localScale.y, scale.z * node.localScale.z);
				}
				return scale;
			}
		}

		public void SetParent(Transform newParent, bool worldPositionStays)
		{
			if (worldPositionStays)
			{
				SetParent(newParent);
			}
			else
			{
				Reparent(newParent);
			}
		}

		private Vector3 _localPosition = Vector3.zero;

		public Vector3 position
		{
			get { return _parent != null ? _parent.position + _parent.rotation * _localPosition : _localPosition; }
			set { _localPosition = _parent != null ? Quaternion.Inverse(_parent.rotation) * (value - _parent.position) : value; }
		}

		public Vector3 localPosition
		{
			get { return _localPosition; }
			set { _localPosition = value; }
		}

		internal void TakePlaceOf(Transform old)
		{
			SetParent(old.parent);
			old.SetParent(null);
			foreach (Transform child in old.children.ToArray())
			{
				child.SetParent(this);
			}
			position = old.position;
			rotation = old.rotation;
			localScale = old.localScale;
		}

		public void Rotate(Vector3 eulers)
		{
			rotation = rotation * Quaternion.Euler(eulers.x, eulers.y, eulers.z);
		}

		public void SetAsFirstSibling()
		{
			if (_parent != null)
			{
				_parent.children.Remove(this);
				_parent.children.Insert(0, this);
			}
		}

		public void SetAsLastSibling()
		{
			if (_parent != null)
			{
				_parent.children.Remove(this);
				_parent.children.Add(this);
			}
		}
	}
}
