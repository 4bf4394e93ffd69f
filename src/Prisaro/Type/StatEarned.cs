using Prisaro.Type.Enum;

namespace Prisaro.Type
{
	public class StatEarned
	{
		private HorseStatEnum _horseStatEnum;
		private int _delta;
		private int _newStat;

		public StatEarned(HorseStatEnum horseStatEnum, int delta, int newStat)
		{
			_horseStatEnum = horseStatEnum;
			_delta = delta;
			_newStat = newStat;
		}

		public HorseStatEnum horseStatEnum
		{
			get { return _horseStatEnum; }
		}

		public int delta
		{
			get { return _delta; }
		}

		public int newStat
		{
			get { return _newStat; }
		}
	}
}
