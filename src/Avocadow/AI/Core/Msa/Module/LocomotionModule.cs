using Avocadow.Type;
using UnityEngine;

namespace Avocadow.AI.Core.Msa.Module
{
	/// <summary>
	/// Moves the agent: the engine of its actor, and turning it toward a position.
	/// </summary>
	public class LocomotionModule : AbstractModule
	{
		public IActor Actor
		{
			get { return Owner.actor; }
		}

		public Engine engine
		{
			get { return Owner.actor.engine; }
		}

		public void LookAt(Vector3 position)
		{
			Owner.actor.LookAt(position);
		}
	}
}
