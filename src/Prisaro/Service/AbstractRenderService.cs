using OwnionPerf.Type;
using Ownion.Service;
using Prisaro.Model;

namespace Prisaro.Service
{
	public abstract class AbstractRenderService : AbstractService
	{
		private SceneRenderingModel _sceneRenderingModel;
		private bool _enabled = true;

		public bool enabled
		{
			get { return _enabled; }
		}

		protected abstract bool IsEnabledBy(PerformanceParameters parameters);

		public override void Start()
		{
			_sceneRenderingModel = GetModel<SceneRenderingModel>();
			if (_sceneRenderingModel != null)
			{
				_sceneRenderingModel.parametersChanged.Bind(ParametersChangedHandler);
				if (_sceneRenderingModel.parameters != null)
				{
					ParametersChangedHandler(_sceneRenderingModel.parameters);
				}
			}
		}

		public override void Destroy()
		{
			if (_sceneRenderingModel != null)
			{
				_sceneRenderingModel.parametersChanged.Unbind(ParametersChangedHandler);
			}
		}

		private void ParametersChangedHandler(PerformanceParameters parameters)
		{
			_enabled = parameters == null || IsEnabledBy(parameters);
		}
	}
}
