/*
 * Forwards application focus changes to ApplicationModel. The model is fetched once in
 * CreationComplete, and Execute passes the bool from each focus event to the model's
 * applicationFocusChanged.
 */
using UnityEngine;
using Ownion.Controller;
using Ownion.Event;
using Prisaro.Event;
using Prisaro.Model;

namespace Assets.Source.Controller.Application
{
    public class ApplicationFocusController : AbstractController
    {
        ApplicationModel _applicationModel;

        public override void CreationComplete()
        {
            _applicationModel = GetModel<ApplicationModel>();
        }

        public override void Execute()
        {
            // The event must be an MVCEvent<bool>; with any other type, focusEvent is null here.
            MVCEvent<bool> focusEvent = evt as MVCEvent<bool>;
            _applicationModel.applicationFocusChanged.Execute(focusEvent.content);
        }

        public override void Reset()
        { }
    }
}
