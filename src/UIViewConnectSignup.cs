/*
 * Account creation view: refresh re-enables the signup button, and a click or Return sends the
 * email and password to the controller's createAccount, then disables the button until the next
 * refresh.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using ZenveVik.Utils;

public class UIViewConnectSignup : UIView 
{
    public Text lblSignup;
    public InputField createInputEmail;
    public InputField createInputPassword;

    public UIButtonText btnSignup;

    public UIControllerConnectSignup getController()
    {
        return base.getController() as UIControllerConnectSignup;
    }

    public override void Start()
    {
        base.Start();

        // The email field gets the email keyboard and the password field gets masked entry; unlike
        // the login view, hideInput is not changed here.
        createInputEmail.keyboardType = TouchScreenKeyboardType.EmailAddress;
        createInputPassword.keyboardType = TouchScreenKeyboardType.Default;
        createInputPassword.contentType = InputField.ContentType.Password;
    }

    public override void refresh()
    {
        base.refresh();

        btnSignup.setActive(true);
    }

    void Update ()
    {
        // Return submits the form the same way as the button, while the button takes input.
        if (Input.GetKeyDown(KeyCode.Return) && btnSignup.button.interactable)
        {
            OnClickBtnSignup();
        }
    }

    public void OnClickBtnSignup()
    {
        // Both fields are read at click time, as typed.
        getController().createAccount(createInputEmail.text, createInputPassword.text);

        btnSignup.setActive(false);
    }
}
