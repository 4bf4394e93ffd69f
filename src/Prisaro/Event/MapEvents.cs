/*
 * Hands out marker ids from a static counter that returns 0, then 1, 2, and so on, one per call.
 */
using UnityEngine;


using Ownion.Event;


namespace Prisaro.Event
{
	public class MarkerIdProvider
	{
		private static int _id = 0;

		public MarkerIdProvider ()
		{
		}

		public static int GetNextMarkerId ()
		{
			// Post-increment returns the current value and then advances the counter.
			return _id++;
		}
	}
}
