/*
 * Shows every feedback object while the current paddock horse is in training, and hides all of
 * them otherwise.
 */
using Prisaro.Model;
using Prisaro.Type;
using UnityEngine;

namespace Prisaro.Mediator
{
    public class HorseTrainingIconMediator : AbstractHorseStateFeedbackMediator
    {
        protected override void SetFeedback()
        {
            for (int i = 0; i < _feedbacks.Count; i++)
            {
                _feedbacks[i].SetActive(_horsesModel.GetCurrentPaddockHorse().isInTraining);
            }
        }
    }
}
