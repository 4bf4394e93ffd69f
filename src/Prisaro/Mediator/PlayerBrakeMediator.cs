/*
 * Turns the end of the player's brake, prancing and fear-refusal animations into player events on
 * the dispatcher. Initialize binds the animation-ended callbacks at once when the player model
 * already has an animation module, and otherwise waits for PlayerEvent.SET_AGENT. Each handler
 * first detaches itself from the module's animatorStateChanged if it is still registered there,
 * then dispatches its END event, so the mediator only reports and never writes to the model.
 */
using Ownion.Event;
using Prisaro.Event;
using Ownion.Mediator;
using UnityEngine;
using Avocadow.AI.Core.Msa;
using Avocadow.AI.Core.Msa.Module;
using Avocadow.Type;
using Avocadow.AI.Core.Msa.Updater;
using UnityEngine.UI;
using Prisaro.Model;
using Prisaro.Type;

namespace Prisaro.Mediator
{
	[AddComponentMenu("Scripts/Prisaro/Mediator/Player/Brake")]
	public class PlayerBrakeMediator : AbstractMediator
	{
		private PlayerModel _playerModel;

		public PlayerBrakeMediator()
		{
		}

		public override void Initialize()
		{
			_playerModel = GetModel<PlayerModel>();
			// Without an animation module the binds wait for SET_AGENT; the handler ignores its
			// event argument, so the immediate call passes null.
			if (_playerModel.animationModule == null) {
				Dispatcher.BindCallback(PlayerEvent.SET_AGENT, CreatePlayerAgentHandler);
			} else {
				CreatePlayerAgentHandler(null);
			}
		}

		private void CreatePlayerAgentHandler(IEvent evt)
		{
			// The four brake-end states share BrakeHandler and so all produce the same END_BRAKE
			// event.
			_playerModel.animationModule.BindAnimationEnded(PlayerModel.ANIMATIONS[PlayerModel.AnimationEnum.BRAKE_WALK_END].state, BrakeHandler);
			_playerModel.animationModule.BindAnimationEnded(PlayerModel.ANIMATIONS[PlayerModel.AnimationEnum.BRAKE_TROT_END].state, BrakeHandler);
			_playerModel.animationModule.BindAnimationEnded(PlayerModel.ANIMATIONS[PlayerModel.AnimationEnum.BRAKE_GALLOP_MOD_END].state, BrakeHandler);
			_playerModel.animationModule.BindAnimationEnded(PlayerModel.ANIMATIONS[PlayerModel.AnimationEnum.BRAKE_GALLOP_SPEED_END].state, BrakeHandler);
			_playerModel.animationModule.BindAnimationEnded(PlayerModel.ANIMATIONS[PlayerModel.AnimationEnum.PRANCING].state, PrancingHandler);
			_playerModel.animationModule.BindAnimationEnded(PlayerModel.ANIMATIONS[PlayerModel.AnimationEnum.PRANCING_BACK].state, PrancingBackHandler);
			_playerModel.animationModule.BindAnimationEnded(PlayerModel.ANIMATIONS[PlayerModel.AnimationEnum.REFUSE_FEAR].state, RefuseFearHandler);
		}

		private void BrakeHandler(Tuple<Animator, int> info)
		{
			if (_playerModel.animationModule.animatorStateChanged.HasCallback(BrakeHandler)) {
				_playerModel.animationModule.animatorStateChanged.Unbind(BrakeHandler);
			}
			Dispatcher.Dispatch(new MVCEvent(PlayerEvent.END_BRAKE));
		}

		private void PrancingHandler(Tuple<Animator, int> info)
		{
			if (_playerModel.animationModule.animatorStateChanged.HasCallback(PrancingHandler)) {
				_playerModel.animationModule.animatorStateChanged.Unbind(PrancingHandler);
			}
			Dispatcher.Dispatch(new MVCEvent(PlayerEvent.END_PRANCING));
		}

		private void PrancingBackHandler(Tuple<Animator, int> info)
		{
			if (_playerModel.animationModule.animatorStateChanged.HasCallback(PrancingBackHandler)) {
				_playerModel.animationModule.animatorStateChanged.Unbind(PrancingBackHandler);
			}
			Dispatcher.Dispatch(new MVCEvent(PlayerEvent.END_PRANCING_BACK));
		}

		private void RefuseFearHandler(Tuple<Animator, int> info)
		{
			if (_playerModel.animationModule.animatorStateChanged.HasCallback(RefuseFearHandler)) {
				_playerModel.animationModule.animatorStateChanged.Unbind(RefuseFearHandler);
			}
			// The end of the refusal animation is reported only while the model says the player is
			// blocked; otherwise it produces no event.
			if (_playerModel.isBlocked) {
				Dispatcher.Dispatch(new MVCEvent(PlayerEvent.END_REFUSE_FEAR));
			}
		}
	}
}
