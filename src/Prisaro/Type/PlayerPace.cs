using Prisaro.Type.Enum;

namespace Prisaro.Type
{
	/// <summary>
	/// A pace of the player's horse: its rank, its speed range and its animation; its speed is the top of the
	/// range.
	/// </summary>
	public class PlayerPace
	{
		private int _index;
		private PaceNames _name;
		private float _speedMin;
		private float _speedMax;
		private string _animationName;

		public PlayerPace(int index, PaceNames name, float speedMin, float speedMax, string animationName)
		{
			_index = index;
			_name = name;
			_speedMin = speedMin;
			_speedMax = speedMax;
			_animationName = animationName;
		}

		public int index
		{
			get { return _index; }
		}

		public PaceNames name
		{
			get { return _name; }
		}

		public float speedMin
		{
			get { return _speedMin; }
		}

		public float speedMax
		{
			get { return _speedMax; }
		}

		public float speed
		{
			get { return _speedMax; }
		}

		public string animationName
		{
			get { return _animationName; }
		}
	}
}
