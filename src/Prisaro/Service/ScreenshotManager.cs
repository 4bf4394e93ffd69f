using System;
using UnityEngine;

namespace Prisaro.Service
{
	public static class ScreenshotManager
	{
		public static event Action<Texture2D> OnScreenshotTaken;

		public static void TakeScreenshot()
		{
			Texture2D texture = new Texture2D(Screen.width, Screen.height, TextureFormat.ARGB32, false);
			texture.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
			texture.Apply();
			if (OnScreenshotTaken != null)
			{
				OnScreenshotTaken(texture);
			}
		}
	}
}
