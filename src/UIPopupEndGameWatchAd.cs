/*
 * Popup offering a video after a game: OK disables its button, starts a video through the manager
 * and switches the background sound; close switches the sound and returns home.
 */
using System.Collections;
using System.Collections.Generic;
using SQLite4Unity3d;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UIPopupEndGameWatchAd : UIPopup
{
	public Text txtTitle;
	public UILabelGold lblGold;
	public UILabelRank lblRank;
	public UIButtonText btnGetIt;

	public override void refresh()
	{
	}

	public override IEnumerator begin ()
	{
		btnGetIt.setActive(true);
		yield return null;
	}

	public override void OnClickBtnOK ()
	{
		btnGetIt.setActive(false);
		Singleton<HeyzapManager>.Instance.watchVideo();

		Singleton<BgSound>.Instance.OnMainMenu();
	}

	public void OnClickClose()
	{
		Singleton<BgSound>.Instance.OnMainMenu();
		Singleton<UIManager>.Instance.goToHome();
	}
}
