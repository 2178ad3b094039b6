/*
 * End-of-tournament popup: refresh resets the title, reward widgets and button and shows the
 * tournament score, and begin starts the finish task and plays the title intro. Two flags, set by
 * the task's success handler and by the end of the intro, let the rewards appear only once both
 * have happened, in either order. Pressing the button flies the gold reward into the gold label,
 * updates it, then adopts the user returned by the task, if any, before going to the game list and
 * closing.
 */
using System.Collections;
using System.Collections.Generic;
using SQLite4Unity3d;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UIPopupEndGameTournament : UIPopup
{
	public Text txtTitle;
	public UILabelGold lblGold;
	public UIButtonText btnGetIt;
	public Text txtScore;
	public GameObject rewardsContainer;
	public Text txtRewards;
	public GameObject reward2Container;
	public UIButtonText reward2;

	UserReward rewardTask;
	User userTask;
	/// <summary>
	/// Both flags must be true before the rewards appear; refresh clears them so a reopened popup
	/// waits for a new task and a new intro.
	/// </summary>
	bool taskEnded = false, beginEnded = false;

	public override void refresh()
	{
		// The title starts fully transparent and five times its size, so the tweens in begin fade
		// it in and shrink it to normal.
		txtTitle.color = new Color(1f,216/255f,3/255f,0);
		txtTitle.transform.localScale = Vector3.one * 5;

		taskEnded = false;
		beginEnded = false;

		txtRewards.gameObject.SetActive(false);
		rewardsContainer.SetActive(false);
		reward2Container.SetActive(false);
		reward2.gameObject.SetActive(true);
		reward2.transform.localPosition = Vector3.zero;

		// Re-enables the button that OnClickBtnOK disabled, while it stays hidden until
		// displayRewards slides it in.
		btnGetIt.setActive(true);
		btnGetIt.gameObject.SetActive(false);

		txtScore.text = Singleton<UserManager>.Instance.currentUser.tournaments.tournament.getScore().ToString();
	}

	public override IEnumerator begin ()
	{
		TaskTournamentFinish task = Singleton<TournamentManager>.Instance.finish();
		Singleton<CanvasManager>.Instance.canvasServerInfo.setTaskEvent (task, new List<ServerInfoBehaviour>(){new ServerInfoBehaviourOk()});
		// The handler stores the reward and returned user that displayRewards and getRewards read
		// later.
		task.onTaskSucceeded += delegate(Task obj) {
			rewardTask = task.request.reward;
			userTask = task.request.user;
			endTask();
		};

		yield return new WaitForSeconds(1f);

		txtTitle.text = TextManager.GetText("popup_end_game_victory").ToUpper();

		txtTitle.DOColor(new Color(1f,216/255f,3/255f,1f), 0.1f).SetEase(Ease.InSine);
		txtTitle.transform.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutExpo);

		yield return new WaitForSeconds(3f);

		yield return new WaitForSeconds(1f);

		// The intro takes about five seconds (1 + 3 + 1) before it is marked finished.
		endBegin ();
	}

	void endTask()
	{
		taskEnded = true;

		checkDisplayRewards ();
	}

	void endBegin()
	{
		beginEnded = true;
		
		checkDisplayRewards ();
	}

	void checkDisplayRewards()
	{
		// Whichever of endTask or endBegin runs second gets past this check and starts the
		// rewards.
		if (!taskEnded || !beginEnded)
			return;

		StartCoroutine(displayRewards ());
	}

	public override void OnClickBtnOK ()
	{
		btnGetIt.setActive(false);
		StartCoroutine(getRewards());
	}

	IEnumerator displayRewards()
	{
		rewardsContainer.SetActive(true);
		txtRewards.gameObject.SetActive(true);
		// Each element starts at y -1136, far below its resting place, and eases up to it.
		txtRewards.transform.localPosition = new Vector3(txtRewards.transform.localPosition.x,-1136f,0);
		txtRewards.transform.DOLocalMoveY(-75f, 0.5f).SetEase(Ease.OutExpo);
		yield return new WaitForSeconds(0.33f);

		yield return new WaitForSeconds(0.33f);

		reward2Container.gameObject.SetActive(true);
		// rewardTask is always set here, because the rewards only start after the success handler
		// has run.
		reward2.label.text = rewardTask.getGold().ToString();
		reward2Container.transform.localPosition = new Vector3(reward2Container.transform.localPosition.x,-1136f,0);
		reward2Container.transform.DOLocalMoveY(-140f, 0.5f).SetEase(Ease.OutExpo);
		yield return new WaitForSeconds(0.33f);

		yield return new WaitForSeconds(0.6f);

		btnGetIt.gameObject.SetActive(true);
		btnGetIt.transform.localPosition = new Vector3(0f,- 1136f,0);
		btnGetIt.transform.DOLocalMoveY(- 450f, 0.5f).SetEase(Ease.OutExpo);
	}

	IEnumerator getRewards()
	{
		yield return new WaitForSeconds(0.5f);

		// Jumps the reward to the gold label's world position and then hides it; refresh makes it
		// active again and re-centres it.
		reward2.transform.DOJump(lblGold.transform.position,3f,1,0.5f).OnComplete(delegate() {
			reward2.gameObject.SetActive(false);
		});

		yield return new WaitForSeconds(0.5f);
		
		// The gold label reads the server's user when the request returned one, which replaces the current user below.
		lblGold.label.text = (userTask != null ? userTask : Singleton<UserManager>.Instance.currentUser).currency.getGold().ToString();
		lblGold.transform.DOScale(Vector3.one * 1.25f, 0.15f).SetLoops(2, LoopType.Yoyo);
		
		yield return new WaitForSeconds(0.5f);
		
		yield return new WaitForSeconds(0.5f);

		yield return new WaitForSeconds(0.5f);

		yield return new WaitForSeconds(0.8f);

		// The current user is replaced only after the animations; without a returned user the
		// current one stays.
		if (userTask != null)
		{
			Singleton<UserManager>.Instance.setCurrentUser (userTask);
		}
		
		Singleton<QuizEngineManager>.Instance.needDispatchRefresh = true;
		Singleton<UIManager>.Instance.goTo(UIManager.UIMENU.UIGAMELIST);
		yield return 0;
		Singleton<UIManager>.Instance.popupClose();
	}
}
