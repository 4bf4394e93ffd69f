using Prisaro.Asset;
using Prisaro.Model;
using UnityEngine;

namespace Prisaro.Service
{
	public class EnvironmnentRenderService : AbstractRenderService
	{
		private EnvironmentFxModel _environmentFxModel;

		public override void Start()
		{
			_environmentFxModel = GetModel<EnvironmentFxModel>();
			if (_environmentFxModel != null)
			{
				_environmentFxModel.fogChanged.Bind(FogChangedHandler);
				if (_environmentFxModel.fog != null)
				{
					_environmentFxModel.fog.Apply();
				}
			}
		}

		public override void Update()
		{
			if (_environmentFxModel != null)
			{
				_environmentFxModel.Blend(Time.deltaTime);
			}
		}

		public override void Destroy()
		{
			if (_environmentFxModel != null)
			{
				_environmentFxModel.fogChanged.Unbind(FogChangedHandler);
			}
		}

		private void FogChangedHandler(FogParameters fog)
		{
			fog.Apply();
		}
	}
}
