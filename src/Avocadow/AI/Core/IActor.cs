using Signal;
using UnityEngine;

namespace Avocadow.AI.Core
{
	public interface IActor
	{
		Vector3 position { get; set; }
		Vector3 direction { get; }
		Quaternion orientation { get; set; }
		GameObject gameObject { get; }
		Transform transform { get; }
		Signal<IActor> completeLookAt { get; }
	}
}
