using Ownion.Controller;
using OwnionPerf.Type;
using Prisaro.Model;
using UnityEngine;

namespace Prisaro.Controller
{
	public class SceneRenderingInitializationController : AbstractController
	{
		public override void Execute()
		{
			SceneRenderingModel sceneRenderingModel = GetModel<SceneRenderingModel>();
			PerformanceParameterLibrary library = sceneRenderingModel.library;
			sceneRenderingModel.parameters = library != null ? library.GetParameters(SystemInfo.deviceModel) : new PerformanceParameters();
		}
	}
}
