/*
 * Loads the current scene's cut-scene data from the JSON/Quests/CutScenes<sceneId> text asset,
 * parses it with ScenariesParser and stores the result in MapModel, marking it as loaded.
 */
using Ownion.Controller;
using Json.Parser;
using QuestTool;
using QuestTool.Parser;
using Prisaro.Model;
using Prisaro.Service;

namespace Prisaro.Controller
{
	public class InitializeCutSceneController : AbstractController
	{
		private MapModel _mapModel;
		private LoadAssetService _loadAssetService;

		public InitializeCutSceneController() : base()
		{
		}

		public override void CreationComplete()
		{
			_mapModel = GetModel<MapModel>();
			_loadAssetService = GetService<LoadAssetService>();
		}

		public override void Execute()
		{
			var json = new JSON();
			UnityEngine.TextAsset textCutScene = null;

			// Already loaded or it's underwater or it's presentation map
			if (_mapModel.cutSceneLoaded || _mapModel.sceneId == -1 || _mapModel.sceneId >= 10 || _mapModel.state == Ownion.Model.ModelState.READY)
			{
				// Nothing is loaded when cut scenes are already loaded, the scene id is -1 or 10
				// and above, or the map model is READY. Scene ids 0 to 9 are the only ones that
				// reach the load.
				return;
			}

			// The scene id is appended to the path, so scene 3 reads JSON/Quests/CutScenes3. The
			// same path is built again below for DoneWith.
			textCutScene = _loadAssetService.LoadGameInfoTextAsset("JSON/Quests/CutScenes" + _mapModel.sceneId);
			json.serialized = textCutScene.text;
			
			_mapModel.cutSceneRawData = ScenariesParser.ParseCutScenes(json);
			_mapModel.cutSceneLoaded = true;
			
			_loadAssetService.DoneWith("JSON/Quests/CutScenes" + _mapModel.sceneId);
		}

		public override void Reset()
		{
		}
	}
}
