/*
 * Makes the quest carried by a QuestEvent the active challenge in the scene's QuestModel.
 */
using Ownion.Controller;
using QuestTool.Type;
using Prisaro.Model;

public class ChangeChallengeController : AbstractController
{
	private QuestModel _questModel;
	private ApplicationModel _applicationModel;

	public ChangeChallengeController() : base()
	{
	}

	public override void CreationComplete()
	{
		_applicationModel = GetModel<ApplicationModel>();
		_questModel = GetDuplicate<QuestModel>(_applicationModel.sceneId);
	}

	public override void Execute()
	{
		AbstractQuest quest = (evt as Prisaro.Event.QuestEvent).quest;

		// The `as` cast yields null when the quest is not an AbstractChallenge, which clears the
		// active challenge.
		_questModel.challengeActive = quest as AbstractChallenge;
	}

	public override void Reset()
	{
	}
}
