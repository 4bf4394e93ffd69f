using System;
using UnityEngine;

namespace Prisaro.Service
{
	/// <summary>
	/// The photo mode's screenshots: OnScreenshotTaken tells each picture taken.
	/// </summary>
	public static class ScreenshotManager
	{
		public static event Action<Texture2D> OnScreenshotTaken;
	}
}
