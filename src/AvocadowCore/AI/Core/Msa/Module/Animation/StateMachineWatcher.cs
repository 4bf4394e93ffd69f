using Signal;
using UnityEngine;

namespace AvocadowCore.AI.Core.Msa.Module.Animation
{
	public class StateMachineWatcher : StateMachineBehaviour
	{
		#region Signals
		private readonly Signal<AnimatorStateInfo> _stateEnter = new Signal<AnimatorStateInfo>();
		private readonly Signal<AnimatorStateInfo> _stateExit = new Signal<AnimatorStateInfo>();

		public Signal<AnimatorStateInfo> stateEnter
		{
			get { return _stateEnter; }
		}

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
