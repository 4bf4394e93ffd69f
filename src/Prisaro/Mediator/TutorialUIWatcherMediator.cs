/*
 * Reports touches that end inside this element's rectangle to subscribed callbacks. Polling runs
 * on the update service only while the subscriber counter is above zero. Bind and Unbind keep the
 * counter and attach or detach the polling. Bind may run before Initialize, in which case
 * Initialize attaches the polling once the update service is known.
 */
using Assets.Source.Type.Enum;
using Prisaro.Service;
using Ownion.Mediator;
using Signal;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Prisaro.Mediator
{
    //MONO
    public class TutorialUIWatcherMediator : AbstractMediator
    {
        /// <summary>
        /// Counts Bind calls minus Unbind calls, including repeats of the same callback.
        /// </summary>
        private int _callbacks = 0;

        private UpdateService _updateService;

        private RectTransform _rectTransform;

        private Signal<bool> _inputDetected = new Signal<bool>();

        public TutorialUIWatcherMediator() : base()
        {
        }

        public override void Initialize()
        {
            this._updateService = base.GetService<UpdateService>();
            this._rectTransform = base.GetComponent<RectTransform>();

            // Covers Bind calls made before the update service was fetched.
            if (this._callbacks > 0)
            {
                this._updateService.updated.Bind(OnUpdate);
            }
        }
        
        private void OnUpdate(float time)
        {
            for (int i = 0; i < Input.touchCount; ++i)
            {
                Touch myTouch = Input.GetTouch(i);
                // Only the first touch found ending this frame is tested, because of the break.
                if (myTouch.phase == TouchPhase.Ended)
                {
                    this.ContainsScreenPoint(myTouch.position);
                    break;
                }
            }
        }

        private void ContainsScreenPoint(Vector2 screenPoint)
        {
            if (RectTransformUtility.RectangleContainsScreenPoint(this._rectTransform, screenPoint))
            {
                this._inputDetected.Execute(true);
            }
        }

        public void Bind(Action<bool> callback)
        {
            if(!this._inputDetected.HasCallback(callback))
            { 
                this._inputDetected.Bind(callback);
            }

            // The counter increases even when the callback was already bound.
            if (++this._callbacks > 0 && this._updateService != null && !this._updateService.updated.HasCallback(OnUpdate))
            {
                this._updateService.updated.Bind(OnUpdate);
            }
        }

        public void Unbind(Action<bool> callback)
        {
            if (this._inputDetected.HasCallback(callback))
            {
                this._inputDetected.Unbind(callback);
            }

            // Polling stops only when the counter returns exactly to zero.
            if (--this._callbacks == 0 && this._updateService.updated.HasCallback(OnUpdate))
            {
                this._updateService.updated.Unbind(OnUpdate);
            }
        }
    }
}
