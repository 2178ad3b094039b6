/*
 * Drives a horizontal carousel of round cards for the current game, plus the player names, the
 * give-up, add-friend and play buttons. swipeIndex is the shared state: it is 0 when the newest
 * round is centred and it falls by one for each step toward older rounds. Card positions and
 * alphas, the focused round in the controller and the play button's fade are all derived from it.
 * Swipes come from pointer events, from taps via swipeToRound, and from updateRound, which first
 * jumps instantly to a round and then, if the round is finished, animates one step back. The
 * controller owns the rounds list and the play button.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using ZenveVik.Utils;
using Core.Proposal;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class UIViewRowScore : UIView 
{
	public enum SWIPE_DIRECTION
	{
		NONE = 0,
		LEFT,
		RIGHT,
	}

	public GameObject container;

	public UIButton btnGiveUp;
	public UIButton btnAddFriend;

	public Text txtPlayerLeft;
	public Text txtPlayerRight;

	public Sprite dotDefault;
	public Sprite dotWin;

	/// <summary>
	/// Ranges from 0 down to -(rounds.Count - 1); its absolute value is the position index of the
	/// focused card.
	/// </summary>
	private int swipeIndex;
	private Vector2 swipeBeginCoords = Vector2.zero;
	
	public UIViewRowScore() {}
	
	/// <summary>
	/// Gap in canvas units between neighbouring cards, added to every swipe step.
	/// </summary>
	private static float offsetX = 20f;

	public UIControllerRowScore getController()
	{
		return base.getController() as UIControllerRowScore;
	}

	/// <summary>
	/// Half the main canvas width, used as the width of one card step.
	/// </summary>
	private float getScreenWidth()
	{		
		return (Singleton<CanvasMainscreen>.Instance.getWidth()/ 2f);
	}

	public Vector2 getSwipeDistance()
	{
		return new Vector2(getScreenWidth() + offsetX , 0f);
	}
		
	/// <summary>
	/// Counts from the newest round. With 3 rounds, round index 2 gets 0 and round index 0 gets 2.
	/// </summary>
	public float getRoundPositionIndex(UIRowScoreRound round)
	{
		return Singleton<GameManager>.Instance.currentGame.rounds.Count - 1 - round.linkedGameRound.index;
	}

	/// <summary>
	/// Cards sit left of the container origin, one step per position index. With a half-width of
	/// 540 and idx 2, x = -(540*3) - 20*2 = -1660; idx 0 gives -540.
	/// </summary>
	public Vector3 getRoundPosition(UIRowScoreRound round)
	{
		float _idx = getRoundPositionIndex(round);
		float _x = -(getScreenWidth() * (_idx + 1)) - (offsetX * _idx); 

		return new Vector3(_x, 0f, 0f);
	}

	public float getRoundAlpha(UIRowScoreRound round)
	{
		return (getRoundPositionIndex(round) == Mathf.Abs(swipeIndex)) ? 1f : 0.5f;
	}

	/// <summary>
	/// Puts the carousel back at x 0 with swipeIndex 0, then fills in the names. An empty nickname
	/// falls back to localized text, which is upper-cased for me but not for the opponent.
	/// </summary>
	public override void refresh()
	{
		btnGiveUp.gameObject.SetActive(false);
		btnAddFriend.gameObject.SetActive(false);

		RectTransform _containerRectTransform = container.GetComponent<RectTransform>();
		_containerRectTransform.anchoredPosition = new Vector2(0, _containerRectTransform.anchoredPosition.y);
		this.swipeIndex = 0;

        string _userNick = Singleton<GameManager>.Instance.currentGame.getMe().getNickname();

		if (_userNick == string.Empty)
        {
            _userNick = TextManager.GetText("account_nickname_me").ToUpper();
        }

		txtPlayerRight.text = _userNick;

		string  _userOppNick = Singleton<GameManager>.Instance.currentGame.getOpponent().getNickname();
		if (_userOppNick == string.Empty) 
		{
            _userOppNick = TextManager.GetText("account_nickname_random");
        }

		txtPlayerLeft.text = _userOppNick;
	}

	public override IEnumerator begin()
	{ 
		// begin passes x = -250 and x = 250, so each button starts off to one side before
		// displayButton slides it in.
		displayButton(btnGiveUp, new Vector2(-250f, -597f));
		displayButton(btnAddFriend, new Vector2(250f, -597f));
		yield return 0;
	}

	public override void reset()
	{
		this.clearRounds();
	}

	/// <summary>
	/// Snaps the button to the given position, then tweens it to (0, -597) over 0.2 s with an
	/// OutSine ease.
	/// </summary>
	public void displayButton(UIButton button, Vector3 position)
	{		
		button.gameObject.SetActive(true);

		RectTransform _rtr = button.GetComponent<RectTransform>();

		_rtr.anchoredPosition = position;

		DOTween.To(() => _rtr.anchoredPosition, x => _rtr.anchoredPosition = x, new Vector2(0f, -597f), 0.2f)               
            .SetEase(Ease.OutSine);
	}

	public void clearRounds()
	{
		GameObjectUtils.DestroyChildren(container.transform);
		// Drops the controller's play-button reference, so refreshBtnPlay, updateRound and
		// showbtnPlay need the controller to set one again before they run.
		this.getController().btnPlay = null;
	}
		
	public override IEnumerator end ()
	{
		this.btnGiveUp.gameObject.SetActive(false);
		yield return 0;
	}


	/// <summary>
	/// Rebuilds the button visibility for a new game state. Add-friend shows only when the opponent
	/// exists and is not in the friend list by nickname; give-up shows only while the game is not
	/// finished.
	/// </summary>
	public void onUpdateCurrentGame()
	{
		this.reset();
		User _user = Singleton<GameManager>.Instance.currentGame.getOpponent();

		this.btnAddFriend.setActive(false);
		if(_user.exist())
		{
			if(!Singleton<UserFriendManager>.Instance.IsInFriendList(_user.getNickname()))
				this.btnAddFriend.setActive(true);
		}

		this.btnGiveUp.setActive(false);
		if (!Singleton<GameManager>.Instance.currentGame.isFinihed())
			this.btnGiveUp.setActive(true);

	}

	/// <summary>
	/// Parents the card to the carousel and places it by its position index. Alpha starts at 0, so
	/// the card fades in to its focused or unfocused value.
	/// </summary>
	public void refreshRound(UIRowScoreRound round)
	{
		round.transform.SetParent(this.container.transform);
		round.transform.localScale = Vector3.one;
		round.transform.localPosition = this.getRoundPosition(round);

		CanvasGroup _canvasGroup = round.GetComponent<CanvasGroup>();
		_canvasGroup.alpha = 0f;

		this.refreshRoundAlpha(round);
	}
		
	public void refreshScores(int P1Score, int P2Score)
	{
	}

	public IEnumerator updateDotWithRound(UIRowScoreRound round)
	{
		List<Image> dots = null;

		if(dots != null)
		{
			for (int i = 2; 0 <= i; i--)
			{
                Image dot = dots[i];
				if (dot.sprite.name == this.dotWin.name)
				{
					dot.sprite = this.dotDefault;

					yield return new WaitForSeconds(1f);

					dot.transform
						.DORotate(new Vector3(0f, 360f, 0f), 0.4f, RotateMode.LocalAxisAdd);

					yield return new WaitForSeconds(0.2f);
					dot.sprite = this.dotWin;

					break;
				}
			}
		}
	}

	/// <summary>
	/// Tweens over 0.1 s to getRoundAlpha: 1 for the card at position index |swipeIndex| and 0.5
	/// for every other card.
	/// </summary>
	public void refreshRoundAlpha(UIRowScoreRound round)
	{
		CanvasGroup grp = round.GetComponent<CanvasGroup>();
		DOTween.To(() => grp.alpha, x => grp.alpha = x , this.getRoundAlpha(round), 0.1f);
	}

	/// <summary>
	/// focusedRound becomes the round whose position index equals |swipeIndex|. The win and lose
	/// tallies cover each round in the controller's order up to and including that one, because the
	/// tally runs before the focus check.
	/// </summary>
	public void refreshDotsAlpha(bool refreshRound = false)
	{
		UIRowScoreRound focusedRound = null;
		int _nbrRoundWin = 0;
		int _nbrRoundLose = 0;

		foreach (UIRowScoreRound round in this.getController().rounds)
		{
			if(refreshRound)
				this.refreshRoundAlpha(round);

			if(focusedRound == null)
			{
				switch (round.linkedGameRound
                    .getRoundState(round.linkedGameRound.linkedGame.myIndex()))
				{
					case GameConfig.GAME_ROUND_STATE.WIN:
						_nbrRoundWin++;
						break;

					case GameConfig.GAME_ROUND_STATE.LOSE:
						_nbrRoundLose++;
						break;
				}
			}
				
			if(Mathf.Abs(this.swipeIndex) == this.getRoundPositionIndex(round))
				focusedRound = round;
			
		}
	}

	private void highlightDots()
	{
	}

	private void highlightDot(UnityEngine.UI.Image dot = null)
	{
	}

	/// <summary>
	/// Resets the play button's scale and position, then sets its label and whether it is active
	/// from my user state in the current game.
	/// </summary>
	public void refreshBtnPlay()
	{
        var _btnPlayGameObject = this.getController().btnPlay.gameObject;
		_btnPlayGameObject.transform.localScale = Vector3.one;
        _btnPlayGameObject.transform.localPosition = new Vector3(0f, -290f, 0f);

        this.getController().btnPlay.callback += OnClickBtnPlay;
		switch(Singleton<GameManager>.Instance.currentGame.getUserState(UserManager.myId()))
		{
			case GameConfig.GAME_USER_STATE.YOUR_TURN:
				this.getController().btnPlay.setActive(true);
				this.getController().btnPlay.label.text = TextManager.GetText("row_score_round_play").ToUpper();
				break;

			case GameConfig.GAME_USER_STATE.WIN:
			case GameConfig.GAME_USER_STATE.LOSE:
			case GameConfig.GAME_USER_STATE.WIN_GIVE_UP:
			case GameConfig.GAME_USER_STATE.LOSE_GIVE_UP:
				// For any finished state, the button stays usable only when a reward can still be
				// collected; otherwise it shows the "finished" label and is inactive.
				if(Singleton<GameManager>.Instance.currentGame.canHaveReward(UserManager.myId()))
				{
					this.getController().btnPlay.setActive(true);
					this.getController().btnPlay.label.text = TextManager.GetText("row_score_round_rewards").ToUpper();
				}
				else
				{
					this.getController().btnPlay.setActive(false);
					this.getController().btnPlay.label.text = TextManager.GetText("row_score_round_finished").ToUpper();
				}
				break;

			default:
				this.getController().btnPlay.setActive(false);
				this.getController().btnPlay.label.text = TextManager.GetText("row_score_round_waiting").ToUpper();
				break;
		}
	}

	public void prepareRound(UIRowScoreRound rowRound, int score)
	{
		StartCoroutine(this.updateRound(rowRound, score));
	}

	public IEnumerator updateRound(UIRowScoreRound rowRound, int score)
	{
		// The back button stays disabled until the jump and the optional step below are done.
		Singleton<CanvasMainscreen>.Instance.header.btnBack.setActive(false);

        var _goBtnPlay = this.getController().btnPlay.gameObject;
		_goBtnPlay.SetActive(false);

		// Signed gap between the target round and the focused one (position index -swipeIndex). The
		// loop below runs one untweened step per unit of that gap so the jump is instant.
		float distanceSwipeIndexRoundIndex = this.getRoundPositionIndex(rowRound) + this.swipeIndex;
		// A negative gap means the target has a lower position index than the focused card, so the
		// carousel moves LEFT. E.g. target idx 0 with swipeIndex -2 gives -2, and two LEFT steps
		// bring swipeIndex to 0.
		SWIPE_DIRECTION direction = (distanceSwipeIndexRoundIndex < 0f) ? SWIPE_DIRECTION.LEFT : SWIPE_DIRECTION.RIGHT;

		for (int idx = 0; idx < Mathf.Abs(distanceSwipeIndexRoundIndex); idx++)
		{
			this.swipeRounds(direction, false);
		}
		
		float positionY = rowRound.transform.position.y;

		// Finds the listed round with the same round index, moves it to rowRound's world position,
		// and after 0.33 s tweens its anchored y to 0.
		foreach (UIRowScoreRound round in this.getController().rounds)
		{
			if(round.linkedGameRound.index == rowRound.linkedGameRound.index)
			{
				round.transform.position = new Vector3(rowRound.transform.position.x, positionY, rowRound.transform.position.z);

				RectTransform roundRtr = round.GetComponent<RectTransform>();
				DOTween.To(() => roundRtr.anchoredPosition, x => roundRtr.anchoredPosition = x , new Vector2(roundRtr.anchoredPosition.x, 0f), 0.25f)
					.SetEase(Ease.OutExpo)
					.SetDelay(0.33f);
				break;
			}
		}

		rowRound.gameObject.SetActive(false);

		// A finished round triggers one animated LEFT step toward the newer round.
		if(rowRound.linkedGameRound.isFinished())
		{
			this.StartCoroutine(this.updateDotWithRound(rowRound));

			this.swipeRounds(SWIPE_DIRECTION.LEFT, true);
		}

		Singleton<CanvasMainscreen>.Instance.header.btnBack.setActive(true);

		showbtnPlay();

		yield return null;
	}

	/// <summary>
	/// Moves the play button 300 units down from its current spot, then eases it back to that spot
	/// over 0.25 s.
	/// </summary>
	private void showbtnPlay()
	{
		var _goBtnPlay = this.getController().btnPlay.gameObject;
		_goBtnPlay.SetActive(true);

		Vector3 _localPos = _goBtnPlay.transform.localPosition;
		_goBtnPlay.transform.localPosition -= new Vector3(0f, 300f, 0f);

		DOTween.To(() => _goBtnPlay.transform.localPosition, x => _goBtnPlay.transform.localPosition = x , _localPos, 0.25f)
			.SetEase(Ease.OutExpo);
	}

	/// <summary>
	/// Moves only one step toward the tapped card, however far away it is; tapping the focused card
	/// does nothing.
	/// </summary>
	public void swipeToRound(UIRowScoreRound round)
	{
		if(this.getRoundPositionIndex(round) < Mathf.Abs(this.swipeIndex))
		{
			this.swipeRounds(SWIPE_DIRECTION.LEFT);
			return;
		}

		if(this.getRoundPositionIndex(round) > Mathf.Abs(this.swipeIndex))
		{
			this.swipeRounds(SWIPE_DIRECTION.RIGHT);
			return;
		}
	}

	/// <summary>
	/// RIGHT is allowed while swipeIndex is above -(Count - 1), and LEFT is allowed while it is
	/// below 0. A blocked step leaves both the index and the container unchanged.
	/// </summary>
	private void swipeRounds(SWIPE_DIRECTION direction, bool tween = true)
	{
		RectTransform rtr = this.container.GetComponent<RectTransform>();
		Vector2 _coords = rtr.anchoredPosition;
		
		if(direction == SWIPE_DIRECTION.RIGHT)
		{
			if (this.swipeIndex > -(Singleton<GameManager>.Instance.currentGame.rounds.Count - 1))
			{
				this.swipeIndex--;
				_coords += this.getSwipeDistance();

				if(tween)
				{
					DOTween.To(() => rtr.anchoredPosition, x => rtr.anchoredPosition = x , _coords, 0.33f)
						.SetEase(Ease.OutBack);
				}
				else
				{
					rtr.anchoredPosition = _coords;
				}
			}
		}

		if(direction == SWIPE_DIRECTION.LEFT)
		{
			if (this.swipeIndex < 0)
			{
				this.swipeIndex++;
				_coords -= this.getSwipeDistance();

				if(tween)
				{
					DOTween.To(() => rtr.anchoredPosition, x => rtr.anchoredPosition = x , _coords, 0.33f)
						.SetEase(Ease.OutBack);
				}
				else
				{
					rtr.anchoredPosition = _coords;
				}
			}
		}

		// This runs even when the bound blocked the step, so alphas and focus are refreshed on
		// every call.
		this.refreshDotsAlpha(true);

        CanvasGroup grp = this.getController().btnPlay.GetComponent<CanvasGroup>();
		// The play button is faded fully in only while the newest round is centred (swipeIndex 0).
		DOTween.To(() => grp.alpha, x => grp.alpha = x , this.swipeIndex == 0 ? 1f : 0f, 0.25f);

		this.focusOnCurrentRound();
	}

	// Events
	public void OnSwipeBegin(BaseEventData data)
	{
		PointerEventData pe = data as PointerEventData;
		this.swipeBeginCoords = pe.position;
	}

	/// <summary>
	/// The gap is start minus end, so a drag to the right is negative and selects RIGHT. E.g. start
	/// x 500, end x 650 gives -150, which passes the 100-pixel threshold and moves RIGHT.
	/// </summary>
	public void OnSwipeEnd(BaseEventData data)
	{
		PointerEventData pe = data as PointerEventData;
		Vector2 _coords = pe.position;
		float _x = this.swipeBeginCoords.x - _coords.x;
		
		if(Mathf.Abs(_x) > 100f)
		{
			this.swipeRounds(_x < 0 ? SWIPE_DIRECTION.RIGHT : SWIPE_DIRECTION.LEFT);
		}

	}

	public void focusOnCurrentRound()
	{
		// The controller receives the position index, not the round's own index.
		this.getController().focusOnRound(Mathf.Abs(this.swipeIndex));
	}
		
	public void OnClickBtnPlay()
	{
		this.getController().play();
		Singleton<BgSound>.Instance.OnMatchPressPlay();

		Singleton<UISubHeader>.Instance.ChanceBgBanner(UISubHeader.BgBannerStatus.None);
	}

	public void OnClickBtnGiveUp()
	{
		Singleton<UIManager>.Instance.popupShow(UIManager.UIPOPUP.UIGIVEUP);
	}

	public void OnClickBtnAddFriend()
	{
		// The popup reads these static fields, so they must be set before popupShow.
		UIPopupFriendRequest.currentState = UIPopupFriendRequest.STATE.ADD;
		UIPopupFriendRequest.friend = Singleton<GameManager>.Instance.currentGame.getOpponent();
		UIPopupFriendRequest.buttonToDisable = this.btnAddFriend;
		Singleton<UIManager>.Instance.popupShow(UIManager.UIPOPUP.UIFRIENDREQUEST);
	}
}
