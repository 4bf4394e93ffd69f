// Stand-in for the ad network's SDK (not its code): written from the game's calls. No ad is ever shown: a rewarded
// video or the offerwall asked for closes at once, the video as not watched to its end.
using System;

public static class VideoAds
{
	public static void ShowRewardedVideo(string placement, Action<bool> closed)
	{
		closed(false);
	}

	public static void ShowOfferwall(Action closed)
	{
		closed();
	}

	public static void CancelRewardedVideo()
	{
	}
}
