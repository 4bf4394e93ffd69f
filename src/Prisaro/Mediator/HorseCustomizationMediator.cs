/*
 * Chooses the horse source, the visiting paddock model when one exists and the player's horses
 * otherwise. Once that model is ready, it adds a CustomizationMediator and a CompositingMediator
 * to this GameObject. The customization mediator gets the inspector's application state and
 * compositing flag, and the id of the first visible horse as its owner.
 */
using Prisaro.Interface;
using Prisaro.Model;
using Ownion.Mediator;
using UnityEngine;

namespace Prisaro.Mediator
{
    public class HorseCustomizationMediator : AbstractMediator
    {
        [SerializeField]
        private bool _enableCompositing;
        [SerializeField]
        private ApplicationState _applicationState = ApplicationState.PRELOADING;

        private IHorseModel _horsesModel;

        public HorseCustomizationMediator()
        {
        }

        public override void Initialize()
        {
            if (ModelExists<VisitingPaddockModel>())
            {
                _horsesModel = WaitModel<VisitingPaddockModel>();
            }
            else
            {
                _horsesModel = WaitModel<HorsesModel>();
            }
        }

        public override void ModelsReady()
        {
            Customization.CustomizationMediator customizationMediator =
                            gameObject.AddComponent<Customization.CustomizationMediator>();
            customizationMediator.applicationState = _applicationState;
            customizationMediator.enableCompositing = _enableCompositing;
            customizationMediator.ownerId = _horsesModel.GetFirstVisibleHorse().id;
            gameObject.AddComponent<CompositingMediator>();
        }
    }
}
