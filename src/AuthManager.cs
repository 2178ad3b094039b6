using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Facebook.Unity;

/// <summary>
/// Signs the player up, in and out (email or Facebook) and holds the identity the requests send.
/// The email and password of the last email login are saved and used to log in again at start.
/// </summary>
public class AuthManager : Singleton<AuthManager>
{
	const string PREFS_EMAIL = "AUTH_MAIL_EMAIL";
	const string PREFS_PASSWORD = "AUTH_MAIL_PASSWORD";

	/// <summary>
	/// Null while logged out.
	/// </summary>
	public CognitoIdentity cognitoIdentity;
	public AuthEngine engine = new AuthEngine ();

	public event Action onAuthLogin;
	public event Action onAuthLogout;
	/// <summary>
	/// Raised when a Facebook login fails, on the Facebook side or on the server.
	/// </summary>
	public event Action<Error> onAuthFailed;

	public void Start()
	{
		FB.Init ();
		StartCoroutine (startUp ());
	}

	/// <summary>
	/// Once the app config and the achievements are ready, logs in again with the saved email
	/// credentials (if any), then lets the opening box open.
	/// </summary>
	IEnumerator startUp()
	{
		while (!SettingsManager.Instance.isReady || !AchievementManager.Instance.isReady)
			yield return 0;

		string email = getSaved (PREFS_EMAIL);
		string password = getSaved (PREFS_PASSWORD);
		if (email != string.Empty && password != string.Empty)
		{
			bool done = false;
			TaskAccountLoginEmail task = loginEmail (email , password);
			task.onTaskSucceeded += (Task sender) => done = true;
			task.onTaskFailed += (Task sender, Error error) => done = true;
			while (!done)
				yield return 0;
		}

		CanvasManager.Instance.isAPIsReady = true;
	}

	string getSaved(string key)
	{
		if (!PlayerPrefs.HasKey (GeneralConfig.getPlayerPrefsKey (key)))
			return string.Empty;

		return PlayerPrefs.GetString (GeneralConfig.getPlayerPrefsKey (key));
	}

	void saveCredentials(string email, string password)
	{
		PlayerPrefs.SetString (GeneralConfig.getPlayerPrefsKey (PREFS_EMAIL) , email);
		PlayerPrefs.SetString (GeneralConfig.getPlayerPrefsKey (PREFS_PASSWORD) , password);
		PlayerPrefs.Save ();
	}

	public TaskAccountCreateEmail signupEmail(string email, string password)
	{
		TaskAccountCreateEmail task = new TaskAccountCreateEmail (email , password);
		task.onTaskSucceeded += (Task sender) => 
		{
			saveCredentials (email , password);
			login (task.request.cognito , task.request.user);
		};
		task.execute ();

		return task;
	}

	public TaskAccountLoginEmail loginEmail(string email, string password)
	{
		TaskAccountLoginEmail task = new TaskAccountLoginEmail (email , password);
		task.onTaskSucceeded += (Task sender) => 
		{
			saveCredentials (email , password);
			login (task.request.cognito , task.request.user);
		};
		task.execute ();

		return task;
	}

	public void loginFacebook()
	{
		if (!FB.IsInitialized)
		{
			failed (new ErrorFB (ErrorAuth.NOT_INITIALISED));
			return;
		}

		FB.LogInWithReadPermissions (new List<string> { "public_profile", "email", "user_friends" } , onFacebookLogin);
	}

	void onFacebookLogin(ILoginResult result)
	{
		if (result.Cancelled)
		{
			failed (new ErrorFB (ErrorAuth.CANCEL));
			return;
		}
		if (!string.IsNullOrEmpty (result.Error))
		{
			failed (new ErrorFB (ErrorAuth.ERROR));
			return;
		}

		TaskAccountLoginFB task = new TaskAccountLoginFB (result.AccessToken.UserId , result.AccessToken.TokenString);
		task.onTaskSucceeded += (Task sender) => 
		{
			engine.friendEngine.load ();
			login (task.request.cognito , task.request.user);
		};
		task.onTaskFailed += (Task sender, Error error) => failed (error);
		task.execute ();
	}

	void failed(Error error)
	{
		if (onAuthFailed != null)
			onAuthFailed (error);
	}

	/// <summary>
	/// The identity and user are stored before onAuthLogin is raised; the game list is fetched
	/// again when it next opens.
	/// </summary>
	void login(CognitoIdentity cognito, User user)
	{
		cognitoIdentity = cognito;
		UserManager.Instance.setCurrentUser (user);
		UserFriendManager.Instance.getFriends ();
		QuizEngineManager.Instance.needDispatchRefresh = true;

		if (onAuthLogin != null)
			onAuthLogin ();
	}

	/// <summary>
	/// Forgets the identity, the player's data and the saved credentials, so the next start shows
	/// the connect screen.
	/// </summary>
	public void logout()
	{
		cognitoIdentity = null;
		FB.LogOut ();
		engine.friendEngine.friends.Clear ();
		UserManager.Instance.currentUser = null;
		UserManager.Instance.currentGames.Clear ();
		UserManager.Instance.defiedGames.Clear ();
		UserFriendManager.Instance.friends.Clear ();

		PlayerPrefs.DeleteKey (GeneralConfig.getPlayerPrefsKey (PREFS_EMAIL));
		PlayerPrefs.DeleteKey (GeneralConfig.getPlayerPrefsKey (PREFS_PASSWORD));
		PlayerPrefs.Save ();

		if (onAuthLogout != null)
			onAuthLogout ();
	}
}
