using Avocadow.Type;
using Signal;
using UnityEngine;

namespace Avocadow.AI.Core
{
	/// <summary>
	/// The body of an agent in the scene: where it is, where it faces, the engine that moves it.
	/// </summary>
	public interface IActor
	{
		GameObject gameObject { get; }
		Engine engine { get; }
		Vector3 position { get; }
		Vector3 direction { get; }

		/// <summary>Tells when the actor faces the position it was told to look at.</summary>
		Signal<IActor> completeLookAt { get; }

		void LookAt(Vector3 target);
	}
}
