/*
 * Game-mode menu: translate sets the upper-case title and button labels, and the handlers move
 * right into quick game or tournament, or left back to the game list.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIViewGameMod : UIView
{
	public Text txtTitle;
	public UIButtonText btnQuickGame;
	public UIButtonText btnTournament;
	public UIButtonText btnPractice;
	
	public UIViewGameMod()
	: base()
	{}
	
	public UIControllerGameMod getController()
	{
		return base.getController() as UIControllerGameMod;
	}
	
	public override void translate()
	{
		txtTitle.text = "- " + TextManager.GetText("game_list_new_game").ToUpper() + " -";
		btnQuickGame.label.text = TextManager.GetText("game_mod_quick_game").ToUpper();
		btnTournament.label.text = TextManager.GetText("game_mod_tournament").ToUpper();
		btnPractice.label.text = TextManager.GetText("game_mod_practice").ToUpper();
	}
	
	/** LISTENERS */
	public void OnClickBtnQuickGame()
	{
		UIManager.Instance.goTo(UIManager.UIMENU.UIGAMEMODMP, UIManager.DIRECTION.RIGHT);
	}
	
	public void OnClickBtnTournament()
	{
		// A user already in a tournament goes straight to its row view; any other user goes to the
		// entry screen.
		if(UserManager.Instance.currentUser.tournaments.inTournament())
			UIManager.Instance.goTo(UIManager.UIMENU.UIROWTOURNAMENT, UIManager.DIRECTION.RIGHT);
		else
			UIManager.Instance.goTo(UIManager.UIMENU.UIGAMEMODTOURNAMENT, UIManager.DIRECTION.RIGHT);
	}
	
	public void OnClickBtnPractice()
	{
	}
	
	public void OnClickBtnBack()
	{
		UIManager.Instance.goTo(UIManager.UIMENU.UIGAMELIST, UIManager.DIRECTION.LEFT);
	}
}
