using System.Collections.Generic;
using HeyzapAds;

/// <summary>
/// Rewarded videos: a video can be offered once the user's wait since the last reward is over.
/// A fully watched video opens the reward popup, whose button claims the reward through UserAdsManager.
/// </summary>
public class HeyzapManager : Singleton<HeyzapManager>
{
	public void Start()
	{
		HZIncentivizedAd.SetDisplayListener (onAdState);
		HZIncentivizedAd.Fetch ();
	}

	public bool canShowRewardedVideo()
	{
		return UserManager.Instance.currentUser.ads.getSecondRemaining () <= 0 && HZIncentivizedAd.IsAvailable ();
	}

	/// <summary>
	/// The end-of-game offer is not pushed on premium players.
	/// </summary>
	public bool canShowWatchAdLayer()
	{
		return canShowRewardedVideo () && !UserManager.Instance.currentUser.profile.hasPremium ();
	}

	public void watchVideo()
	{
		if (!HZIncentivizedAd.IsAvailable ())
		{
			showNoVideo ();
			return;
		}

		HZIncentivizedAd.Show ();
	}

	void onAdState(string state, string tag)
	{
		switch (state)
		{
			case "show":
				AudioManager.Instance.PauseAudio ();
				break;
			case "hide":
				AudioManager.Instance.PlayAudio ();
				// Loads the next video.
				HZIncentivizedAd.Fetch ();
				break;
			case "incentivized_result_complete":
				UIManager.Instance.popupShow (UIManager.UIPOPUP.UIADSVIDEOREWARD);
				break;
			case "failed":
				showNoVideo ();
				break;
		}
	}

	void showNoVideo()
	{
		CanvasManager.Instance.canvasServerInfo.showError (new ErrorFyberNoVideo (ErrorFyberNoVideo.NO_VIDEO) , new List<ServerInfoBehaviour> { new ServerInfoBehaviourOk () });
	}
}
