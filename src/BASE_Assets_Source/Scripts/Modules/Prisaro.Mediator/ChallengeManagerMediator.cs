using Avocadow.AI.Core.Msa;
using Avocadow.AI.Core.Msa.Module;
using Ownion.Event;
using Ownion.Mediator;
using Ownion.Type;
using Prisaro.Event;
using Prisaro.Model;
using Prisaro.Asset;
using QuestTool.Type;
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

        public ChallengeManagerMediator() { }

        public static readonly object externalLoading = new object();

        public override void Initialize()
        {
            _mapModel = GetModel<MapModel>();
            _questModel = WaitDuplicate<QuestModel>(_mapModel.sceneId);
        }

        public override void ModelsReady()
        {
            foreach (AbstractChallenge challenge in _questModel.challenges)
            {
                GameObject challengeGameObject = new GameObject(challenge.type.ToString());

                GameObject halo = GameObject.Instantiate(challengeHalo);
                halo.transform.SetParent(challengeGameObject.transform);

                challengeGameObject.transform.SetParent(transform);
                challengeGameObject.transform.position = challenge.position;

                this.AttachMediator(challengeGameObject, challenge, halo);
            }

            this.Dispatcher.Dispatch(new LoadingScreenEvent(LoadingScreenEvent.LOADED, externalLoading));
        }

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
