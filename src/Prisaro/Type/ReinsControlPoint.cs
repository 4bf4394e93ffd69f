using System;
using UnityEngine;

namespace Prisaro.Type
{
	[Serializable]
	public class ReinsControlPoint
	{
		private GameObject _referencedGameObject;
		private string _referencedName;
		private Vector3 _offset;

		public ReinsControlPoint(GameObject referencedGameObject, string referencedName, Vector3 offset)
		{
			_referencedGameObject = referencedGameObject;
			_referencedName = referencedName;
			_offset = offset;
		}

		public GameObject ReferencedGameObject
		{
			get
			{
				if (_referencedGameObject == null)
				{
					_referencedGameObject = GameObject.Find(_referencedName);
				}
				return _referencedGameObject;
			}
		}

		public Vector3 Offset
		{
			get { return _offset; }
		}
	}
}
