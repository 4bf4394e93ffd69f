using UnityEngine;

namespace Avocadow.AI.Core.Msa.Module
{
	/// <summary>
	/// How the agent moves: its actor in the scene, its engine, and the point it turns to (LookAt).
	/// </summary>
	public class LocomotionModule : AbstractModule
	{
		private IActor _actor;
		private LocomotionEngine _engine = new LocomotionEngine();
		private Vector3 _lookAtTarget;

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

		/// <summary>The point the agent turns to (LookAt); its actor tells completeLookAt once turned.</summary>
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
