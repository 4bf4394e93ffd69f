using System.Collections.Generic;
using UnityEngine;

namespace QuestTool.Map
{
	public class WorldMap
	{
		private int _id;
		private string _sceneName;
		private string _mapPrefab;
		private Color _topMapColor = Color.white;
		private Color _leftMapColor = Color.white;
		private Color _rightMapColor = Color.white;
		private Vector3 _size;
		private bool _enableSpawn;
		private string _spawnMarker;
		private Vector3 _spawnPosition;
		private Quaternion _spawnRotation = Quaternion.identity;
		private List<Access> _access = new List<Access>();
		private List<CustomPlace> _customPlaces = new List<CustomPlace>();

		public int id { get { return _id; } set { _id = value; } }
		public string sceneName { get { return _sceneName; } set { _sceneName = value; } }
		public string mapPrefab { get { return _mapPrefab; } set { _mapPrefab = value; } }
		public Color topMapColor { get { return _topMapColor; } set { _topMapColor = value; } }
		public Color leftMapColor { get { return _leftMapColor; } set { _leftMapColor = value; } }
		public Color rightMapColor { get { return _rightMapColor; } set { _rightMapColor = value; } }
		public Vector3 size { get { return _size; } set { _size = value; } }
		public bool enableSpawn { get { return _enableSpawn; } set { _enableSpawn = value; } }
		public string spawnMarker { get { return _spawnMarker; } set { _spawnMarker = value; } }
		public Vector3 spawnPosition { get { return _spawnPosition; } set { _spawnPosition = value; } }
		public Quaternion spawnRotation { get { return _spawnRotation; } set { _spawnRotation = value; } }
		public List<Access> access { get { return _access; } }
		public List<CustomPlace> customPlaces { get { return _customPlaces; } }
	}
}
