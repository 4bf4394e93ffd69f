using Ownion.Service;
using Prisaro.Event;
using UnityEngine;

namespace Prisaro.Service
{
	public class ForceLoadingScreenService : AbstractService
	{
		private float _remaining;
		private bool _forcing;

		public void Force(float duration)
		{
			_remaining = duration;
			_forcing = true;
		}

		public override void Update()
		{
			if (_forcing)
			{
				_remaining -= Time.deltaTime;
				if (_remaining <= 0f)
				{
					_forcing = false;
					Dispatcher.Dispatch(new ForceLoadingScreenEvent(ForceLoadingScreenEvent.FORCE_LOADING_ENDING));
				}
			}
		}
	}
}
