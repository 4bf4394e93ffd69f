/*
 * Base for components that refresh horse-state feedback. Once models are ready, it subscribes to
 * paddock-horse changes and application-state changes, and runs each handler once at once so the
 * subclass's SetFeedback reflects the current state. Destroy removes both subscriptions.
 */
using Prisaro.Asset;
using Prisaro.Model;
using Prisaro.Type;
using Ownion.Mediator;
using System.Collections.Generic;
using UnityEngine;

namespace Prisaro.Mediator
{
    public abstract class AbstractHorseStateFeedbackMediator : AbstractMediator
    {
        [SerializeField]
        protected List<GameObject> _feedbacks = new List<GameObject>();


        protected HorsesModel _horsesModel;
        private ApplicationModel _applicationModel;

        public override void Initialize()
        {
            _horsesModel = WaitModel<HorsesModel>();
            _applicationModel = GetModel<ApplicationModel>();
        }

        public override void ModelsReady()
        {
            _horsesModel.BindPaddockHorseChangedCallback(PaddockHorseChangedHandler);
            // Run the handler immediately so the feedback matches a horse already in the paddock
            // before any change event fires.
            PaddockHorseChangedHandler(_horsesModel.GetCurrentPaddockHorse());

            _applicationModel.applicationStateChanged.Bind(ApplicationStateChangedHandler);
            ApplicationStateChangedHandler(_applicationModel.applicationState);
        }

        public override void Destroy()
        {
            // Both unbinds sit under this guard, so nothing is unbound if Initialize never
            // assigned the horses model.
            if (_horsesModel != null)
            {
                _horsesModel.UnbindPaddockHorseChangedCallback(PaddockHorseChangedHandler);
                _applicationModel.applicationStateChanged.Unbind(ApplicationStateChangedHandler);
            }
        }

        private void PaddockHorseChangedHandler(Horse horse)
        {
            SetFeedback();
        }

        private void ApplicationStateChangedHandler(ApplicationState applicationState)
        {
            // Only these two training-choice states trigger a refresh. Any other state leaves the
            // feedback as it was.
            if (applicationState == ApplicationState.TRAINING_CHOICE || applicationState == ApplicationState.TRAINING_LEVEL_CHOICE)
            {
                SetFeedback();
            } 
        }

        /// <summary>
        /// Handler arguments are dropped, so implementations must read the current state
        /// themselves, for example through _horsesModel.
        /// </summary>
        protected abstract void SetFeedback();
    }
}
