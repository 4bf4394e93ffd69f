using Signal;
using UnityEngine;

namespace Avocadow.AI.Core.Msa.Module
{
	public class LocomotionModule : AbstractModule
	{
		private IActor _actor;
		private LocomotionEngine _engine = new LocomotionEngine();
		private Vector3 _lookAtTarget;
		private Signal<Pace> _paceIdChanged = new Signal<Pace>();

		public LocomotionModule(IActor actor)
		{
			_actor = actor;
		}

		public IActor Actor
		{
			get { return _actor; }
		}

		public LocomotionEngine engine
		{
			get { return _engine; }
		}

		public Signal<Pace> paceIdChanged
		{
			get { return _paceIdChanged; }
		}

		public Vector3 lookAtTarget
		{
			get { return _lookAtTarget; }
		}

		public void LookAt(Vector3 position)
		{
			_lookAtTarget = position;
		}
	}
}
