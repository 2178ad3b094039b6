/*
 * Nickname form view: refresh re-enables the pick button, and a click or Return sends the field's
 * text to the controller, then disables the button until the next refresh.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using ZenveVik.Utils;

public class UIViewConnectPseudo : UIView 
{
    public Text lblPickpseudo;
    public InputField pickInputPseudo;

	public UIButtonText btnPick;

	public UIControllerConnectPseudo getController()
	{
		return base.getController() as UIControllerConnectPseudo;
	}

	public override void Start()
	{
		base.Start();

        pickInputPseudo.keyboardType = TouchScreenKeyboardType.Default;
	}

    public override void refresh()
    {
        base.refresh();

        btnPick.setActive(true);
    }
	
    void Update() 
	{
        // Return submits the nickname the same way as the button, while the button takes input.
        if (Input.GetKeyDown(KeyCode.Return) && btnPick.button.interactable)
        {
            OnClickBtnPseudo();
        }
	}

	public void OnClickBtnPseudo()
	{
        // The text is sent as typed; this view does no check for empty input.
        getController().sendPseudo(pickInputPseudo.text);

        btnPick.setActive(false);
	}
}
