using UnityEngine;

namespace QuestTool.Map
{
	public class CustomPlace
	{
		private int _placeId;
		private string _marker;
		private Vector3 _position;
		private Vector3 _rotation;

		public int placeId { get { return _placeId; } set { _placeId = value; } }
		public string marker { get { return _marker; } set { _marker = value; } }
		public Vector3 position { get { return _position; } set { _position = value; } }
		public Vector3 rotation { get { return _rotation; } set { _rotation = value; } }
	}
}
