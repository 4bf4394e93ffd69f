/*
 * Application-state button that also switches the store's inventory tab. It is made
 * non-interactable while the current context is a competition, and once the transition animation
 * leaves its TransitionIn state it dispatches the configured tab change right after the
 * state-change event.
 */
using UnityEngine;
using UnityEngine.UI;

using Prisaro.Mediator;
using Prisaro.Type.Enum;
using Ownion.Event;
using Ownion.Context;
using Prisaro.Event;
using Prisaro.Type;
using Prisaro.Model;
using Prisaro.Context;

namespace Assets.Source.Mediator.GUI.Application
{
	public class AnimatedStoreStateButtonMediator : AnimatedApplicationStateButtonMediator
	{
		public InventoryUIMainState storeTab = InventoryUIMainState.PACK_TAB;

		public AnimatedStoreStateButtonMediator()
		{

		}

		public override void Initialize()
		{
			System.Type t = ContextHandler.GetInstance().CurrentContext.GetType();
			// Only a competition context disables the button; the base initialization runs either
			// way.
			if (ContextHandler.GetInstance().CurrentContext is CompetitionContext)
			{
				Button btn = GetComponent<Button>();
				btn.interactable = false;
			}
			base.Initialize();
		}

		protected override void BeforeStateChangedHandler()
		{
			Dispatcher.Dispatch(new InventoryUIEvent(InventoryUIEvent.CHANGE_STORE_MAIN_STATE, storeTab));
		}
	}
}
