/*
 * Login form view: refresh re-enables the login button, and a click or Return hands the email and
 * password to the login controller, then disables the button until the next refresh.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using ZenveVik.Utils;

public class UIViewConnectLogin : UIView 
{
	public InputField connectInputEmail;
	public InputField connectInputPassword;

	public UIButtonText btnLogin;

	public UIControllerConnectLogin getController()
	{
		return base.getController() as UIControllerConnectLogin;
	}

	public override void Start()
	{
		base.Start();
        
        // With hideInput false, the on-screen keyboard's own text field stays visible on mobile;
        // the password field is set to masked entry below.
        TouchScreenKeyboard.hideInput = false;
        connectInputEmail.keyboardType = TouchScreenKeyboardType.EmailAddress;
        connectInputPassword.keyboardType = TouchScreenKeyboardType.Default;
        connectInputPassword.contentType = InputField.ContentType.Password;
	}

    public override void refresh()
    {
        base.refresh();

        btnLogin.setActive(true);
    }

    void Update()
    {
        // Return submits as a click would, while the button takes input.
        if(Input.GetKeyDown(KeyCode.Return) && btnLogin.button.interactable)
        {
            OnClickBtnLogin();
        }
    }

	public void OnClickBtnLogin()
	{
		string email = connectInputEmail.text;
		string password = connectInputPassword.text;

 		// Both fields are read at click time, exactly as typed.
 		getController().login(email, password);

        btnLogin.setActive(false);
	}
}
