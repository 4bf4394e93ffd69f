using System;
using UnityEngine;

namespace Prisaro.Service
{
	public static class ScreenshotManager
	{
		public static event Action<Texture2D> OnScreenshotTaken;
	}
}
