using Ownion.Controller;
using Prisaro.Event;
using Prisaro.Model;
using Prisaro.Service;
using QuestTool.Parser;

namespace Prisaro.Controller
{
	public class InitializeStampGatesController : AbstractController
	{
		public override void Execute()
		{
			int map = (int)GetEvent<QuestEvent>().map;
			GetDuplicate<QuestModel>(map).stampGates = ScenariesParser.ParseStampGates(GetService<LoadAssetService>().LoadScenaries(map));
		}
	}
}
