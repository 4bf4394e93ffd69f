/*
 * Builds one map's challenge list in its QuestModel from the JSON/Quests/Challenges<map> text
 * asset. Each parsed challenge gets three empty item-reward slots and its texts from the language
 * files. Challenges whose initial state is not DISABLE are also initialized, given a difficulty
 * from the threshold list, and registered in both the model's list and its uid lookup. Scenes with
 * id -1 or 10 and above are skipped before anything is loaded.
 */
using System;
using System.Collections.Generic;
using QuestTool;
using QuestTool.Parser;
using Json.Parser;
using Ownion.Controller;
using QuestTool.Type;
using Prisaro.Event;
using Prisaro.Model;
using OwnionLang.Model;
using Prisaro.Service;
using Prisaro.Parser;

public class InitChallengesController : AbstractController
{
	private MapModel _mapModel;
	private LangModel _langModel;
	private LoadAssetService _loadAssetService;

	public InitChallengesController() : base()
	{
	}

	public override void CreationComplete()
	{
		_mapModel = GetModel<MapModel>();
		_langModel = GetModel<LangModel>();
		_loadAssetService = GetService<LoadAssetService>();
	}

	public override void Execute()
	{
		QuestEvent questEvent = GetEvent<QuestEvent>();
		JSON json = new JSON();
		// The model is chosen by the event's map, while the skip test below reads MapModel's scene
		// id.
		QuestModel questModel = GetDuplicate<QuestModel>((int) questEvent.map);

		// Don't load Challenges for underwater and presentation scene.
		if (_mapModel.sceneId == -1 || _mapModel.sceneId >= 10)
		{
			return;
		}

		// Thresholds are loaded before the challenges because the difficulty loop below reads
		// them.
		questModel.challengeThresholds = ChallengeDifficultyThresholdParser.Load(_loadAssetService);

		UnityEngine.TextAsset challengesAsset = null;
		challengesAsset = _loadAssetService.LoadGameInfoTextAsset("JSON/Quests/Challenges" + (int) questEvent.map);
		json.serialized = challengesAsset.text;
		List<JSON> challengesJson = new List<JSON>(json.ToArray<JSON>("challenges"));
		foreach (JSON c in challengesJson)
		{
			AbstractChallenge challenge = QuestParser.ParseChallenge(c);

			if (challenge != null)
			{
				if (challenge.initialState == QuestTool.Enum.ChallengeInitialState.COOKING)
				{
					// A challenge that starts in COOKING gets its last play time set to now, as if
					// it had just been played.
					challenge.lastPlay = Timestamp.now;
				}

				// Reward items
				challenge.itemRewards = new List<Prisaro.Type.Item>();
				// Three null entries give the reward list a length of three before any reward is
				// set.
				challenge.itemRewards.Add(null);
				challenge.itemRewards.Add(null);
				challenge.itemRewards.Add(null);

				if (challenge.initialState != QuestTool.Enum.ChallengeInitialState.DISABLE)
				{
					challenge.Initialize();

					// Add difficulty parameter
					for (int index = questModel.challengeThresholds.Count - 1; index > 0; index--)
					{
						int value = Math.Max(challenge.requirements.speed, Math.Max(challenge.requirements.stamina, challenge.requirements.jump));
						if (value >= questModel.challengeThresholds[index])
						{
							challenge.difficulty = (Prisaro.Type.Enum.ChallengeDifficultyEnum) index;
							break;
						}
					}

					// add challenge to model
					questModel.challenges.Add(challenge);
					questModel.challengeIdToChallenge[challenge.uid] = challenge;
				}

				// Get the texts out of the text file.
				for (int i = 0; i < challenge.textFiles.Count && (i < challenge.textKeys.Count && i < challenge.textIndex.Count); i++)
				{
					int langIndex = _langModel.LoadFileFromName(challenge.textFiles[i]);
					challenge.texts[challenge.textIndex[i]] = _langModel.GetText(langIndex, challenge.textKeys[i]);
				}
			}
		}

		questModel.challengeLoaded = true;

		_loadAssetService.DoneWith("JSON/Quests/Challenges" + (int) questEvent.map);
	}

	public override void Reset()
	{
	}
}
