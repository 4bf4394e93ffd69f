using UnityEngine;

namespace QuestTool.Map
{
	public class Access
	{
		private AccessType _type;
		private int _map;
		private string _marker;
		private Vector3 _position;
		private Quaternion _rotation = Quaternion.identity;

		public AccessType type { get { return _type; } set { _type = value; } }
		public int map { get { return _map; } set { _map = value; } }
		public string marker { get { return _marker; } set { _marker = value; } }
		public Vector3 position { get { return _position; } set { _position = value; } }
		public Quaternion rotation { get { return _rotation; } set { _rotation = value; } }
	}
}
