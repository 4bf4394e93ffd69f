/*
 * A base popup that reports its inspector-set name and background enums as the integer ids
 * AbstractPopupView asks for. It drives showing and hiding through an optional Animator. With an
 * animator, Show re-enables it and fires "Show", while Hide only fires "Hide". The real hide runs
 * when the animator leaves HideState, which the StateMachineWatcher found in Start reports.
 * Without an animator, Hide hides at once.
 */
using AvocadowCore.AI.Core.Msa.Module.Animation;
using Prisaro.Type.Enum;
using UIManager;
using UnityEngine;

namespace Prisaro.View
{
	
	public class StandardPopup : AbstractPopupView
	{
		/// <summary>
		/// Channels are written as 0–255 values divided by 255 to fit Unity's 0–1 colour range.
		/// </summary>
		static public Color REQUIREMENTS_VALIDATE_COLOR = new Color(18f/255f, 136/255f, 24f/255f);
		static public Color REQUIREMENTS_UNVALIDATE_COLOR = new Color(232f/255f, 38f/255f, 0f);
		
		public Animator animator;

		protected StateMachineWatcher _stateMachineWatcher;

		public PopUpNames nameId = PopUpNames.NONE;
		public UIBackgroundEnum backgroundId = UIBackgroundEnum.NONE;

		public override int GetId()
		{
			return (int)nameId;
		}

		public virtual void Destroy()
		{
			if (_stateMachineWatcher != null && _stateMachineWatcher.stateExit.HasCallback(ExitTransitionInHandler))
			{
				_stateMachineWatcher.stateExit.Unbind(ExitTransitionInHandler);
			}
		}

		public override int GetAssociateBackground()
		{
			return (int)backgroundId;
		}

		public override void Start()
		{
			base.Start();
			RegisterContent();
			
			if (animator != null)
			{
				_stateMachineWatcher = animator.GetBehaviour<StateMachineWatcher>();
				_stateMachineWatcher.stateExit.Bind(ExitTransitionInHandler);
			}
		}

		private void ExitTransitionInHandler(AnimatorStateInfo info)
		{
			if (info.IsName("Base Layer.HideState") 
			    && _stateMachineWatcher.stateExit.HasCallback(ExitTransitionInHandler))
			{
				// The animator is disabled once hidden, and Show re-enables it before firing
				// "Show".
				animator.enabled = false;
				base.Hide();
			}
		}
		
		public override void Show()
		{
			base.Show();

			if (animator != null)
			{
				animator.enabled = true;
				animator.SetTrigger("Show");
			}
			
			RegisterContent();
		}
		
		public override void Hide()
		{
			if (animator != null)
			{
				animator.SetTrigger("Hide");
			}
			else
			{
				base.Hide();
			}
		}
	}
}
