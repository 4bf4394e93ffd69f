/*
 * Builds the scene objects for this scene's quest content and then reports loading as done.
 * ModelsReady creates one GameObject per challenge in the scene's quest model, with a halo
 * instance as child and a ChallengeMediator. It also creates one GameObject with a
 * PersonalityStampQuestMediator for each stamp quest whose mapId matches the scene. The serialized
 * references are passed on to every child mediator, and the final LOADED event is tagged with the
 * shared externalLoading object.
 */
using Avocadow.AI.Core.Msa;
using Avocadow.AI.Core.Msa.Module;
using Ownion.Event;
using Ownion.Mediator;
using Ownion.Type;
using Prisaro.Event;
using Prisaro.Model;
using Prisaro.Asset;
using QuestTool.Quest.PersonalityStamp;
using QuestTool.Type;
using Assets.Source.Asset;
using UIManager;
using UnityEngine;


namespace Prisaro.Mediator
{
    public class ChallengeManagerMediator : AbstractMediator
    {
        MapModel _mapModel;
        QuestModel _questModel;

        public ActivityTranslations activityTranslations;
        public BuyingConfirmationTranslations buyingConfirmationTranslations;
        public GameObject challengeHalo;
        public NPCLibrary npcLibrary;
        public QuestSpriteLibrary questSpriteLibrary;
        public GameObject exclaMarkTemplate;
        public GameObject dialogMarkTemplate;

        public ChallengeManagerMediator() { }

        /// <summary>
        /// Shared token identifying this mediator's part of the loading, sent with
        /// LoadingScreenEvent.LOADED.
        /// </summary>
        public static readonly object externalLoading = new object();

        /// <summary>
        /// The map model must be read first because its sceneId selects the quest model duplicate.
        /// </summary>
        public override void Initialize()
        {
            _mapModel = GetModel<MapModel>();
            _questModel = WaitDuplicate<QuestModel>(_mapModel.sceneId);
        }

        public override void ModelsReady()
        {
            // Each challenge gets its own object named after its type, placed at the challenge
            // position under this mediator.
            foreach (AbstractChallenge challenge in _questModel.challenges)
            {
                GameObject challengeGameObject = new GameObject(challenge.type.ToString());

                GameObject halo = GameObject.Instantiate(challengeHalo);
                halo.transform.SetParent(challengeGameObject.transform);

                challengeGameObject.transform.SetParent(transform);
                challengeGameObject.transform.position = challenge.position;

                this.AttachMediator(challengeGameObject, challenge, halo);
            }

            // Stamp quests for other maps are filtered out by comparing mapId with the current
            // sceneId.
            foreach (PersonalityStampQuest stampQuest in _questModel.stampQuests.FindAll(quest => quest.mapId == _mapModel.sceneId))
            {
                PersonalityStampQuestMediator mediator = new GameObject(stampQuest.stamp.ToString()).AddComponent<PersonalityStampQuestMediator>();
                mediator.transform.SetParent(transform);
                mediator.activityTranslations = activityTranslations;
                mediator.buyingConfirmationTranslations = buyingConfirmationTranslations;
                mediator.npcLibrary = npcLibrary;
                mediator.questSpriteLibrary = questSpriteLibrary;
                mediator.exclaMarkTemplate = exclaMarkTemplate;
                mediator.dialogMarkTemplate = dialogMarkTemplate;
                mediator.stampQuest = stampQuest;
            }

            // Dispatched only after every child mediator has been added.
            this.Dispatcher.Dispatch(new LoadingScreenEvent(LoadingScreenEvent.LOADED, externalLoading));
        }

        /// <summary>
        /// Adds a ChallengeMediator to the object and hands it the translations, its challenge and
        /// its halo.
        /// </summary>
        private void AttachMediator(GameObject challengeGameObject, AbstractChallenge challenge, GameObject halo)
        {
            ChallengeMediator mediator = challengeGameObject.AddComponent<ChallengeMediator>();
            mediator.activityTranslations = activityTranslations;
            mediator.buyingConfirmationTranslations = buyingConfirmationTranslations;

            mediator.challenge = challenge;
            mediator.halo = halo;
        }
    }
}
