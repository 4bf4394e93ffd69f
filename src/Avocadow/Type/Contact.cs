using UnityEngine;

namespace Avocadow.Type
{
	public class Contact
	{
		public float clickableDistance;
		public int numPixelToClick;
		public Vector3 offset = Vector3.zero;
		public Vector3 scale = Vector3.one;
	}
}
