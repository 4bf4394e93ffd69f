/*
 * Loads the contextual quest definitions from the JSON/Quests/Contextual text asset. It parses
 * each entry of the "contextual" array with QuestParser and stores the list in the scene's
 * QuestModel, marking it as loaded.
 */
using System.Collections.Generic;
using Ownion.Controller;
using Assets.Source.Service;
using Assets.Source.Type.Quest.Contextual;
using Json.Parser;
using QuestTool;
using QuestTool.Parser;
using Prisaro.Event;
using Prisaro.Model;
using Prisaro.Service;

namespace Assets.Source.Controller.Quest.Contextual
{
	public class InitializeContextualQuestController : AbstractController
	{
		private QuestModel _questModel;
		private ApplicationModel _applicationModel;
		private LoadAssetService _loadAssetService;

		public InitializeContextualQuestController() : base()
		{
		}

		public override void CreationComplete()
		{
			_applicationModel = GetModel<ApplicationModel>();
			_questModel = GetDuplicate<QuestModel>(_applicationModel.sceneId);
			_loadAssetService = GetService<LoadAssetService>();
		}

		public override void Execute()
		{
			var json = new JSON();
			UnityEngine.TextAsset textContextualQuest = null;

			// Already initialized, cancel loading file
			if (_questModel.state == Ownion.Model.ModelState.READY || _questModel.contextualQuestLoaded)
			{
				// Returning when the model is READY or the list is already loaded stops repeat
				// events from reading the file again and replacing the stored list.
				return;
			}

			textContextualQuest = _loadAssetService.LoadGameInfoTextAsset("JSON/Quests/Contextual");
			json.serialized = textContextualQuest.text;

			var contextuals = new List<ContextualQuest>();
			var data = new List<JSON>(json.ToArray<JSON>("contextual"));
			for (int i = 0; i < data.Count; i++)
			{
				contextuals.Add(QuestParser.ParseContextualQuest(data[i]));
			}

			_questModel.contextualQuest = contextuals;
			// The flag is set only after the list is stored. If parsing throws, the flag stays
			// false and a later call loads the file again.
			_questModel.contextualQuestLoaded = true;

			// The asset is released only after its text has been parsed. The early return never
			// loads it, so there is nothing to release on that path.
			_loadAssetService.DoneWith("JSON/Quests/Contextual");
		}

		public override void Reset()
		{
		}
	}
}
