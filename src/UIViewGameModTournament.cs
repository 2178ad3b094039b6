using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using DG.Tweening;

public class UIViewGameModTournament : UIView
{
	public Image FX;
	public UIButton btnEnter;
	public Image ticketMachine;
	public Image ticket;

	public UIViewGameModTournament()
	: base()
	{}

	/// <summary>
	/// Restores the button and a fully opaque ticket after an earlier entry faded it out. FX turns
	/// once every 9 s, looping forever; the turn from an earlier refresh is stopped first.
	/// </summary>
	public override void refresh()
	{
		btnEnter.setActive(true);
		ticket.color = Color.white;
		FX.transform.DOKill();
		FX.transform.DORotate(new Vector3(0,0,360), 9, RotateMode.LocalAxisAdd).SetLoops(-1, LoopType.Restart).SetEase(Ease.Linear);
	}

	public void OnClickBtnStart()
	{
		if(!UserManager.Instance.currentUser.tournaments.inTournament())
		{
			btnEnter.setActive(false);
			TaskTournamentEnter task = TournamentManager.Instance.enter();
			// On success, the ticket animation plays before routing. On failure, routing happens
			// at once.
			task.onTaskSucceeded += (obj) =>
			{
				StartCoroutine(newEntrance());
			};

			task.onTaskFailed += (Task sender, Error error) =>
			{
				checkEntrance();
			};
		}else
		{
			UIManager.Instance.goTo(UIManager.UIMENU.UIROWTOURNAMENT, UIManager.DIRECTION.RIGHT);
		}
	}

	System.Collections.IEnumerator newEntrance()
	{
		if(UserManager.Instance.currentUser.tournaments.inTournament())
		{
			DOTween.To(()=> ticket.color, x=> ticket.color = x, new Color(1,1,1,0), 0.75f);
		}
		// Waits for the 0.75 s ticket fade to finish before leaving the screen.
		yield return new WaitForSeconds(1);
		checkEntrance();
	}

	private void checkEntrance()
	{
		btnEnter.setActive(true);
		if(UserManager.Instance.currentUser.tournaments.inTournament())
		{
			UIManager.Instance.goTo(UIManager.UIMENU.UIROWTOURNAMENT, UIManager.DIRECTION.RIGHT);
		}else
		{
			// The player is not entered, so the pay popup is offered instead.
			UIManager.Instance.popupShow(UIManager.UIPOPUP.UITOURNAMENTPAY);
		}
	}
}
