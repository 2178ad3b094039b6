/*
 * Makes the game list the previous menu whenever this game mode screen begins.
 */
using UnityEngine;
using UnityEngine.UI;
using GameConfig;
public class UIControllerGameMod : UIController {
	public UIViewGameMod getView(){
		return base.getView () as UIViewGameMod;
	}
	// Use this for initialization
	public override void begin(){	
		Singleton<UIManager>.Instance.previousContent = UIManager.UIMENU.UIGAMELIST;
	}
}
