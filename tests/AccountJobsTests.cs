/*
 * xUnit facts that drive the account flows through Play's scripted "tap" and "type" commands, wait
 * with play.until for the screen or popup expected, then check the logged-in user, shown texts and
 * what still holds after play.start brings the game up again. Each fact builds its own Play and
 * disposes it when done. Being in the Engine collection, these facts run one after another, never
 * in parallel, as they all read the same Singleton instances.
 */
using UnityEngine;
using Xunit;

/// The account jobs, each driven from the start's connect screens, settings and side menu.
[Collection("Engine")]
public class AccountJobsTests
{
	/// <summary>
	/// A view of another type than T throws InvalidCastException, which fails the fact.
	/// </summary>
	static T view<T>(UIManager.UIMENU id) where T : UIView
	{
		return (T)Singleton<UIManager>.Instance.getView(id);
	}

	/// <summary>
	/// Read afresh on every use, so each assert sees the menu's state at that moment.
	/// </summary>
	static bool menuShown { get { return Singleton<CanvasMainscreen>.Instance.subHeader.menuIsDisplayed; } }

	/// Opens the side menu and its settings screen.
	static void settings(Play play)
	{
		play.run("tap OnClickBtnMainMenu", "tap OnClickBtnSettings");
		// Later taps are only sent once settings is the current screen.
		play.until(() => play.at(UIManager.UIMENU.UISETTINGS));
	}

	/// Taps through to the popup and waits until it is shown.
	static void popup(Play play, string tap, UIManager.UIPOPUP id)
	{
		play.run(tap);
		// Both must hold: UIManager reports this popup and the popup's object is active in the
		// hierarchy.
		play.until(() => play.popup == id && Singleton<UIManager>.Instance.getPopup(id).gameObject.activeInHierarchy);
	}

	static void login(Play play, string email, string password)
	{
		// OnClickBtnLogin is tapped twice: first to reach the login form, then, after both fields
		// are typed, to submit it.
		play.run("tap OnClickBtnLogin", "type connectInputEmail " + email, "type connectInputPassword " + password, "tap OnClickBtnLogin");
	}

	/// Waits for the error shown, checks it and closes it.
	static void error(Play play, string shown)
	{
		// Waiting covers an error that appears only some frames after the tap.
		play.until(() => play.serverInfo != null);
		Assert.Equal(shown, play.serverInfo);
		// Callers call error again right after, so each wait relies on the previous error having
		// been closed here.
		play.run("tap OnClickBtn1");
	}

	[Fact]
	public void SignUpThenNicknameReachesTheGameList()
	{
		using (Play play = new Play())
		{
			// Return pressed again before the reply sends no second account request.
			play.run("tap OnClickBtnSignup", "type createInputEmail ann@example.com", "type createInputPassword secret1");
			// The second Return arrives one frame after the first, before the first request has
			// been answered.
			for (int i = 0; i < 2; i++)
			{
				Commands.Run("key Return");
				play.frames(1);
			}
			play.until(() => play.at(UIManager.UIMENU.UICONNECTPSEUDO));
			// A real sleep plus ten frames gives any duplicate request time to be answered; a
			// second sign-up for the same email would raise an already-exists error, so serverInfo
			// staying null shows none was sent.
			System.Threading.Thread.Sleep(300);
			play.frames(10);
			Assert.Null(play.serverInfo);
			play.run("type pickInputPseudo Ann", "tap OnClickBtnPseudo");
			play.until(() => play.at(UIManager.UIMENU.UIGAMELIST));
			Assert.Equal("Ann", play.user.getNickname());
			Assert.Equal("ann@example.com", play.user.getEmail());
		}
	}

	[Fact]
	public void LoginWithEmailReachesTheGameList()
	{
		using (Play play = new Play())
		{
			// A seeded account; the login below succeeding with secret1 shows that is the password
			// it gets.
			play.player("bob@example.com", "Bob");
			login(play, "bob@example.com", "secret1");
			play.until(() => play.at(UIManager.UIMENU.UIGAMELIST));
			Assert.Equal("Bob", play.user.getNickname());
		}
	}

	[Fact]
	public void FacebookLoginPicksANicknameOnceThenGoesStraightIn()
	{
		using (Play play = new Play())
		{
			// No account is seeded, so a first Facebook login leads to the nickname screen.
			play.run("tap OnClickBtnFacebook");
			play.until(() => play.at(UIManager.UIMENU.UICONNECTPSEUDO));
			play.run("type pickInputPseudo Fay", "tap OnClickBtnPseudo");
			play.until(() => play.at(UIManager.UIMENU.UIGAMELIST));
			Assert.Equal("10000000000001", play.user.getFacebookId());

			// After the restart the same Facebook login skips the nickname screen and keeps the
			// nickname chosen before.
			play.start();
			play.run("tap OnClickBtnFacebook");
			play.until(() => play.at(UIManager.UIMENU.UIGAMELIST));
			Assert.Equal("Fay", play.user.getNickname());
		}
	}

	[Fact]
	public void SavedCredentialsLogBackInAtTheNextStart()
	{
		using (Play play = new Play())
		{
			// A null nickname leaves the account without one, so the restart stops at the nickname
			// screen.
			play.signUp("cy@example.com", "secret1", null);
			play.start();
			// Asserted without until: the screen is expected to be settled when start returns.
			Assert.True(play.at(UIManager.UIMENU.UICONNECTPSEUDO));
			play.run("type pickInputPseudo Cy", "tap OnClickBtnPseudo");
			play.until(() => play.at(UIManager.UIMENU.UIGAMELIST));
			play.start();
			Assert.True(play.at(UIManager.UIMENU.UIGAMELIST));
			Assert.Equal("Cy", play.user.getNickname());
		}
	}

	[Fact]
	public void AccountEditSavesTheNewPasswordForTheNextLogin()
	{
		using (Play play = new Play())
		{
			play.signUp("di@example.com", "secret1", "Di");
			settings(play);
			popup(play, "tap OnClickBtnAccount", UIManager.UIPOPUP.UISETTINGSACCOUNT);
			// Nickname and password change in one submit; the popup closing shows it was accepted.
			play.run("type inputNickname Dee", "type inputPassword newpass1", "type inputPasswordVerify newpass1", "tap onClickBtnSubmit");
			play.until(() => play.popup == UIManager.UIPOPUP.NONE);
			Assert.Equal("Dee", play.user.getNickname());

			play.start();
			// Reaching the game list straight after a restart shows the saved login still works
			// after the password change.
			Assert.True(play.at(UIManager.UIMENU.UIGAMELIST));
			settings(play);
			// The first tap opens the sign-out popup, the second confirms it.
			play.run("tap OnClickBtnSignout", "tap OnClickBtnSignOut");
			play.until(() => play.at(UIManager.UIMENU.UICONNECTSCREEN));
			// A manual login with the new password succeeding shows the account now takes it.
			login(play, "di@example.com", "newpass1");
			play.until(() => play.at(UIManager.UIMENU.UIGAMELIST));
		}
	}

	[Fact]
	public void LanguageSwitchesAtOnceReachesTheServerAndSoundStaysOff()
	{
		using (Play play = new Play())
		{
			play.signUp("eve@example.com", "secret1", "Eve");
			settings(play);
			popup(play, "tap OnClickBtnOptions", UIManager.UIPOPUP.UISETTINGSSETTINGS);
			// Next on the language option moves to German and next on the sound option turns sound
			// off, as the asserts below check; Save applies both.
			play.run("tap optionLanguage.onClickBtnNext", "tap optionSound.onClickBtnNext", "tap onClickBtnSave");
			play.until(() => play.popup == UIManager.UIPOPUP.NONE);
			play.run("tap OnClickBtnBack");
			play.until(() => play.at(UIManager.UIMENU.UIGAMELIST));
			// The title is German as soon as the list is shown; the profile's language is only
			// waited for afterwards, as it may update later.
			Assert.Equal("- SPIELE 0/5 -", view<UIViewGameList>(UIManager.UIMENU.UIGAMELIST).txtTitle.text);
			play.until(() => play.user.profile.getLanguage() == "de");
			Assert.False(Singleton<AudioManager>.Instance.isActive());

			play.start();
			// The sound setting and German labels both survive a restart.
			Assert.False(Singleton<AudioManager>.Instance.isActive());
			Assert.Equal("NEUES SPIEL", view<UIViewGameList>(UIManager.UIMENU.UIGAMELIST).btnNewGame.label.text);
		}
	}

	[Fact]
	public void SignOutReturnsToTheConnectScreenAndClosesTheMenu()
	{
		using (Play play = new Play())
		{
			play.signUp("fox@example.com", "secret1", "Fox");
			settings(play);
			popup(play, "tap OnClickBtnSignout", UIManager.UIPOPUP.UISIGNOUT);
			play.run("tap OnClickBtnSignOut");
			// Both the screen and the closed popup are awaited, as either may come first.
			play.until(() => play.at(UIManager.UIMENU.UICONNECTSCREEN) && play.popup == UIManager.UIPOPUP.NONE);
			Assert.False(menuShown);
			Assert.Null(play.user);

			// The restart stays on the connect screen, so no saved login remains.
			play.start();
			Assert.True(play.at(UIManager.UIMENU.UICONNECTSCREEN));
		}
	}

	[Fact]
	public void SideMenuButtonsArrowsAndBackReachEachScreen()
	{
		using (Play play = new Play())
		{
			// Before sign-in nothing answers OnClickNavRight, so Commands.tap returns false.
			Assert.False(Commands.tap("OnClickNavRight"));
			play.signUp("gus@example.com", "secret1", "Gus");
			play.run("tap OnClickBtnMainMenu");
			Assert.True(menuShown);
			play.run("tap toggle");
			Assert.False(menuShown);
			play.run("tap OnClickBtnMainMenu");
			// Parallel arrays: the i-th button must lead to the i-th screen.
			string[] buttons = { "Settings", "Trophies", "Statistics", "Friends", "Ranking" };
			UIManager.UIMENU[] screens = { UIManager.UIMENU.UISETTINGS, UIManager.UIMENU.UITROPHIES, UIManager.UIMENU.UISTATISTICS, UIManager.UIMENU.UIFRIENDSLIST, UIManager.UIMENU.UIRANKING };
			for (int i = 0; i < buttons.Length; i++)
			{
				play.run("tap OnClickBtn" + buttons[i]);
				// The lambda captures the loop's single i, so it is right only while this
				// iteration's wait runs.
				play.until(() => play.at(screens[i]));
			}
			// From Ranking, the last screen, right wraps round to Settings, and left from Settings
			// back to Ranking.
			play.run("tap btnNavRight.OnClickNavRight");
			play.until(() => play.at(UIManager.UIMENU.UISETTINGS));
			play.run("tap btnNavLeft.OnClickNavLeft");
			play.until(() => play.at(UIManager.UIMENU.UIRANKING));
			// The unprefixed tap also reaches the left arrow, moving Ranking to Friends.
			play.run("tap OnClickNavLeft");
			play.until(() => play.at(UIManager.UIMENU.UIFRIENDSLIST));

			// Back from a menu screen returns to the game list and closes the side menu.
			play.run("tap UIMainMenu.OnClickBtnBack");
			play.until(() => play.at(UIManager.UIMENU.UIGAMELIST));
			Assert.False(menuShown);
			play.run("tap OnClickBtnMainMenu", "tap OnClickBtnSettings", "tap OnClickBtnBack");
			play.until(() => play.at(UIManager.UIMENU.UIGAMELIST));
		}
	}

	[Fact]
	public void ConnectErrorsShowTheirMessageAndBringTheButtonBack()
	{
		using (Play play = new Play())
		{
			// This seeded account makes the third sign-up row fail.
			play.player("used@example.com", "Used");
			play.run("tap OnClickBtnSignup");
			UIViewConnectSignup signup = view<UIViewConnectSignup>(UIManager.UIMENU.UICONNECTSIGNUP);
			// Each row: email, password, the error text expected.
			foreach (string[] wrong in new[] {
				new[] { "not-an-email", "secret1", "Sign up: Please enter a valid email address." },
				new[] { "hal@example.com", "123", "Sign up: Please enter a valid password." },
				new[] { "used@example.com", "secret1", "Sign up: An account with this email already exists." } })
			{
				play.run("type createInputEmail " + wrong[0], "type createInputPassword " + wrong[1], "tap OnClickBtnSignup");
				error(play, wrong[2]);
				// After each error the sign-up button can be tapped again.
				Assert.True(signup.btnSignup.button.interactable);
			}

			// Only the email is retyped; the password field still holds secret1 from the last row.
			play.run("type createInputEmail hal@example.com", "tap OnClickBtnSignup");
			play.until(() => play.at(UIManager.UIMENU.UICONNECTPSEUDO));
			play.run("tap OnClickBtnPseudo");
			error(play, "Account: Please enter a nickname.");
			// Differing from the seeded nickname only in case still counts as taken.
			play.run("type pickInputPseudo used", "tap OnClickBtnPseudo");
			error(play, "Account: This nickname is already taken.");
			Assert.True(view<UIViewConnectPseudo>(UIManager.UIMENU.UICONNECTPSEUDO).btnPick.button.interactable);
		}
	}

	[Fact]
	public void WrongPasswordShowsItsErrorAndLogsNobodyIn()
	{
		using (Play play = new Play())
		{
			play.player("ivy@example.com", "Ivy");
			// The seeded account does not take this password.
			login(play, "ivy@example.com", "wrong11");
			error(play, "Sign in: Wrong email or password.");
			Assert.Null(play.user);
			// After a failed login the button is interactable again for another try.
			Assert.True(view<UIViewConnectLogin>(UIManager.UIMENU.UICONNECTLOGIN).btnLogin.button.interactable);
		}
	}

	[Fact]
	public void AccountPopupChecksItsFieldsAndANicknameEditKeepsTheSavedLogin()
	{
		using (Play play = new Play())
		{
			// A second account whose nickname the edit below collides with.
			play.player("taken@example.com", "Taken");
			play.signUp("jo@example.com", "secret1", "Jo");
			settings(play);
			popup(play, "tap OnClickBtnAccount", UIManager.UIPOPUP.UISETTINGSACCOUNT);
			// type with no text empties the field, giving the missing-nickname error.
			play.run("type inputNickname", "tap onClickBtnSubmit");
			error(play, "Account: Please enter a nickname.");
			play.run("type inputNickname Jo", "type inputPassword newpass1", "type inputPasswordVerify newpass2", "tap onClickBtnSubmit");
			error(play, "Account: The passwords do not match.");
			// Both password fields are emptied, so this submit checks only the taken nickname.
			play.run("type inputPasswordVerify", "type inputPassword", "type inputNickname Taken", "tap onClickBtnSubmit");
			error(play, "Account: This nickname is already taken.");
			play.run("type inputNickname Joe", "tap onClickBtnSubmit");
			play.until(() => play.popup == UIManager.UIPOPUP.NONE);

			// The restart still reaching the game list shows a nickname-only edit kept the saved
			// login.
			play.start();
			Assert.True(play.at(UIManager.UIMENU.UIGAMELIST));
			Assert.Equal("Joe", play.user.getNickname());
		}
	}
}
