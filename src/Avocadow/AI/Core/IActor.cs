using Signal;
using UnityEngine;

namespace Avocadow.AI.Core
{
	/// <summary>
	/// The body of an agent in the scene: where it is, where it faces, its game object; completeLookAt tells
	/// when it has turned to what it was asked to look at.
	/// </summary>
	public interface IActor
	{
		Vector3 position { get; }
		Vector3 direction { get; }
		GameObject gameObject { get; }
		Signal<IActor> completeLookAt { get; }
	}
}
