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
		Signal<IActor> completeLookAt { get; }
	}
}
