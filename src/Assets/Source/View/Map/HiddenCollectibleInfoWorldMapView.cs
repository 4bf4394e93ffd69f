using UnityEngine;
using UnityEngine.UI;

namespace Assets.Source.View.Map
{
	public class HiddenCollectibleInfoWorldMapView : MonoBehaviour
	{
		private static readonly string SEPARATOR = "/";

		public Text countText;
		public GameObject completed;

		public void Fill(int collected, int total)
		{
			countText.text = collected + SEPARATOR + total;
			completed.SetActive(collected >= total);
		}
	}
}
