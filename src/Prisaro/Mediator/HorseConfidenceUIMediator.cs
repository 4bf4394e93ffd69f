/*
 * Shows the confidence level of the current paddock horse. It uses the visiting paddock model when
 * one exists and the player's horses model otherwise. It follows paddock horse changes and keeps
 * its confidence callback bound only on the horse currently shown, moving it on each change and
 * removing both bindings in Destroy.
 */
using Prisaro.Event;
using Prisaro.Interface;
using Prisaro.Model;
using Prisaro.Service;
using Prisaro.Type;
using Ownion.Event;
using Ownion.Mediator;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Prisaro.Mediator
{
    [AddComponentMenu("Scripts/Prisaro/Mediator/Paddock/HorseConfidenceUIMediator")]
    public class HorseConfidenceUIMediator : AbstractMediator
    {
        private IHorseModel _horsesModel;
        private Horse       _currentPaddockHorse;

        [SerializeField]
        private List<Text> _confidenceText = new List<Text>();
        [SerializeField]
        private List<Image> _confidenceIcons = new List<Image>();
        /// <summary>
        /// Tint for icons at or above the current confidence level; icons below it use
        /// _filledIconColor.
        /// </summary>
        [SerializeField]
        private Color _emptyIconColor = new Color(0.1921f, 0.2431f, 0.3803f, 0.7411f);
        [SerializeField]
        private Color _filledIconColor = Color.white;


        public override void Initialize()
        {
            if(ModelExists<VisitingPaddockModel>())
            {
                _horsesModel = WaitModel<VisitingPaddockModel>();
            }
            else
            {
                _horsesModel = WaitModel<HorsesModel>();
            }
        }

        public override void Destroy()
        {
            if (_horsesModel != null)
            {
                _horsesModel.UnbindPaddockHorseChangedCallback(OnCurrentPaddockHorseChanged);
            }

            // Checks HasCallback first so Destroy does not unbind a callback that was never bound.
            if (_currentPaddockHorse != null && _currentPaddockHorse.confidenceChanged.HasCallback(OnConfidenceChanged))
            {
                _currentPaddockHorse.confidenceChanged.Unbind(OnConfidenceChanged);
            }
        }

        public override void ModelsReady()
        {
            _horsesModel.BindPaddockHorseChangedCallback(OnCurrentPaddockHorseChanged);
            OnCurrentPaddockHorseChanged(_horsesModel.GetCurrentPaddockHorse());
        }

        private void OnCurrentPaddockHorseChanged(Horse currentPaddockHorse)
        {
            // Unbinds from the previous horse first, so that its later confidence changes no
            // longer redraw this UI.
            if (_currentPaddockHorse != null)
            {
                _currentPaddockHorse.confidenceChanged.Unbind(OnConfidenceChanged);
            }
            _currentPaddockHorse = currentPaddockHorse;
            _currentPaddockHorse.confidenceChanged.Bind(OnConfidenceChanged);
            OnConfidenceChanged(_currentPaddockHorse.confidence);
        }

        private void OnConfidenceChanged(int confidence)
        {
            // Only the text whose index equals the confidence is shown; for example, confidence 2
            // shows the third text and hides the rest.
            for(int i = 0; i < _confidenceText.Count; ++i)
            {
                _confidenceText[i].gameObject.SetActive(i == confidence);
            }
            
            // Icons with an index below the confidence are filled: with confidence 2 and four
            // icons, icons 0 and 1 are filled and icons 2 and 3 are empty.
            for (int i = 0; i < _confidenceIcons.Count; ++i)
            {
                _confidenceIcons[i].color = i < confidence ? _filledIconColor : _emptyIconColor;
            }
        }
    }
}
