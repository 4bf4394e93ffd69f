using Ownion.Model;
using Signal;

namespace Prisaro.Model
{
	public class GroomingModel : IModel
	{
		public static readonly int ZONE_COUNT = 6;
		public static readonly float ZONE_CLEANING_TIME = 1.5f;

		private float[] _cleaningTimes = new float[ZONE_COUNT];
		private bool _isFullyCleaned;
		private Signal<bool> _horseFullyCleaned = new Signal<bool>();

		public Signal<bool> horseFullyCleaned
		{
			get { return _horseFullyCleaned; }
		}

		public void Clean(int zone, float cleaningTime)
		{
			_cleaningTimes[zone] += cleaningTime;
			if (!_isFullyCleaned)
			{
				for (int i = 0; i < ZONE_COUNT; i++)
				{
					if (_cleaningTimes[i] < ZONE_CLEANING_TIME)
					{
						return;
					}
				}
				SetFullyCleaned();
			}
		}

		public void CleanAll()
		{
			for (int i = 0; i < ZONE_COUNT; i++)
			{
				_cleaningTimes[i] = ZONE_CLEANING_TIME;
			}
			if (!_isFullyCleaned)
			{
				SetFullyCleaned();
			}
		}

		public void ResetCleaning()
		{
			_cleaningTimes = new float[ZONE_COUNT];
			_isFullyCleaned = false;
		}

		private void SetFullyCleaned()
		{
			_isFullyCleaned = true;
			_horseFullyCleaned.Execute(true);
		}

		public void Reset()
		{
		}

		public void Destroy()
		{
			_horseFullyCleaned.Dispose();
		}
	}
}
