using OwnionPerf.Type;
using Ownion.Model;
using Signal;

namespace Prisaro.Model
{
	public class SceneRenderingModel : IModel
	{
		private PerformanceParameterLibrary _library;
		private PerformanceParameters _parameters;
		private Signal<PerformanceParameters> _parametersChanged = new Signal<PerformanceParameters>();

		public PerformanceParameterLibrary library
		{
			get { return _library; }
			set { _library = value; }
		}

		public PerformanceParameters parameters
		{
			get { return _parameters; }
			set
			{
				_parameters = value;
				_parametersChanged.Execute(value);
			}
		}

		public Signal<PerformanceParameters> parametersChanged
		{
			get { return _parametersChanged; }
		}

		public void Reset()
		{
		}

		public void Destroy()
		{
			_parametersChanged.Dispose();
		}
	}
}
