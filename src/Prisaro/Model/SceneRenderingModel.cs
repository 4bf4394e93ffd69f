using OwnionPerf.Type;
using Ownion.Model;
using Signal;

namespace Prisaro.Model
{
	/// <summary>
	/// How the scenes are rendered on this device: the performance library of the scene and the parameters
	/// chosen from it.
	/// </summary>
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

		/// <summary>The render parameters in force; null until the rendering is initialized.</summary>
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
