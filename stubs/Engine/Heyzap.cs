// Stand-in for the Heyzap ads SDK (namespace HeyzapAds), rewarded ("incentivized") videos only.
// No ad network is reached: once fetched a video is always available; showing it "plays" it at
// once and reports "show", then on the next frame "incentivized_result_complete" and "hide".
using UnityEngine;

namespace HeyzapAds
{
	public class HZIncentivizedAd
	{
		public delegate void AdDisplayListener(string state, string tag);

		static AdDisplayListener listener;
		static bool fetched;

		public static void SetDisplayListener(AdDisplayListener displayListener)
		{
			listener = displayListener;
		}

		public static void Fetch()
		{
			fetched = true;
		}

		public static bool IsAvailable()
		{
			return fetched;
		}

		public static void Show()
		{
			fetched = false;
			report("show");
			float shownAt = Time.time;
			System.Action finish = null;
			finish = () =>
			{
				if (Time.time <= shownAt)
					return;
				EngineHost.onFrame -= finish;
				report("incentivized_result_complete");
				report("hide");
			};
			EngineHost.onFrame += finish;
		}

		static void report(string state)
		{
			if (listener != null)
				listener(state, "default");
		}
	}
}
