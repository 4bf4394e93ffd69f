using Json.Parser;
using Ownion.Controller;
using Prisaro.Event;
using Prisaro.Model;
using Prisaro.Service;
using QuestTool.Parser;

namespace Prisaro.Controller
{
	public class InitializeScenariesController : AbstractController
	{
		public override void Execute()
		{
			int map = (int)GetEvent<QuestEvent>().map;
			QuestModel questModel = GetDuplicate<QuestModel>(map);
			JSON json = GetService<LoadAssetService>().LoadScenaries(map);
			questModel.panoramaPoints.AddRange(ScenariesParser.ParsePanoramaPoints(json));
			questModel.dependencies = ScenariesParser.ParseDependencies(json);
		}
	}
}
