/*
 * On begin, makes the game mode screen the previous menu.
 */
using UnityEngine;
using UnityEngine.UI;
using GameConfig;
public class UIControllerGameModTournament : UIController {
	public override void begin(){	
		Singleton<UIManager>.Instance.previousContent = UIManager.UIMENU.UIGAMEMOD;
	}
}
