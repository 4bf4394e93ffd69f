using Ownion.Model;
using Signal;

namespace Prisaro.Model
{
	/// <summary>
	/// The grooming of a horse: its body is ZONE_COUNT zones (the grooming view's colliders, by index), each
	/// clean once brushed ZONE_CLEANING_TIME seconds. horseFullyCleaned tells the horse clean all over.
	/// </summary>
	public class GroomingModel : IModel
	{
		public static readonly int ZONE_COUNT = 6;
		public static readonly float ZONE_CLEANING_TIME = 1.5f;

		private float[] _cleaningTimes = new float[ZONE_COUNT];
		private bool _isFullyCleaned;
		private Signal<bool> _horseFullyCleaned = new Signal<bool>();

		public bool isFullyCleaned
		{
			get { return _isFullyCleaned; }
		}

		public Signal<bool> horseFullyCleaned
		{
			get { return _horseFullyCleaned; }
		}

		/// <summary>A zone brushed for some seconds; the last zone cleaned makes the horse fully clean.</summary>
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

		/// <summary>The horse clean all over at once.</summary>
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

		/// <summary>Every zone dirty again, for the next grooming.</summary>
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
