using Prisaro.Type.Enum;

namespace Prisaro.Type
{
	public class PlayerPace
	{
		private int _index;
		private PaceNames _name;
		private float _speed;
		private float _speedMax;

		public PlayerPace(int index, PaceNames name, float speed, float speedMax, string animation)
		{
			_index = index;
			_name = name;
			_speed = speed;
			_speedMax = speedMax;
		}

		public int index
		{
			get { return _index; }
		}

		public PaceNames name
		{
			get { return _name; }
		}

		public float speed
		{
			get { return _speed; }
		}

		public float speedMax
		{
			get { return _speedMax; }
		}
	}
}
