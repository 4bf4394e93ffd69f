using Signal;
using UnityEngine;

namespace AvocadowCore.AI.Core.Msa.Module.Animation
{
	/// <summary>
	/// Put on the states of an animator's state machine, it tells its listeners each state the animator enters
	/// (stateEnter) and leaves (stateExit), so that a view can wait for the end of an animation.
	/// </summary>
	public class StateMachineWatcher : StateMachineBehaviour
	{
		#region Signals
		private readonly Signal<AnimatorStateInfo> _stateEnter = new Signal<AnimatorStateInfo>();
		private readonly Signal<AnimatorStateInfo> _stateExit = new Signal<AnimatorStateInfo>();

		/// <summary>The animator entered the state.</summary>
		public Signal<AnimatorStateInfo> stateEnter
		{
			get { return _stateEnter; }
		}

		/// <summary>The animator left the state.</summary>
		public Signal<AnimatorStateInfo> stateExit
		{
			get { return _stateExit; }
		}
		#endregion

		public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
			_stateEnter.Execute(stateInfo);
		}

		public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
			_stateExit.Execute(stateInfo);
		}
	}
}
