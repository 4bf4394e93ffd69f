using OwnionPerf.Type;
using Ownion.Model;

namespace Prisaro.Model
{
	public class SceneRenderingModel : IModel
	{
		private PerformanceParameterLibrary _library;
		private PerformanceParameters _parameters;

		public PerformanceParameterLibrary library
		{
			get { return _library; }
			set { _library = value; }
		}

		public PerformanceParameters parameters
		{
			get { return _parameters; }
			set { _parameters = value; }
		}

		public void Reset()
		{
		}

		public void Destroy()
		{
		}
	}
}
