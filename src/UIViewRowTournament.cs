/*
 * Lays out a tournament's rounds as a horizontal strip that the player swipes through, alongside
 * three result dots, a give-up button and the controller's play button. refreshRound places each
 * round in its own slot in the container. swipeIndex records the focused slot, and swipeRounds
 * moves the container one slot at a time, then re-fades the rounds and the play button.
 * updateRound snaps to a chosen round, plays the dot animation for a finished one and steps back
 * one slot. The controller's btnPlay must be assigned before refreshBtnPlay, updateRound or
 * swipeRounds run.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine.EventSystems;
using UnityEngine.Events;

public class UIViewRowTournament : UIView {
  public enum SWIPE_DIRECTION {
    NONE,
    LEFT,
    RIGHT
  }

  public GameObject container;
  public UIButton btnGiveUp;
  public Text txtPlayerRight;
  public Sprite dotDefault;
  public Sprite dotLose;
  /// <summary>
  /// Holds the focused slot as a non-positive count of right swipes. Its absolute value equals the
  /// focused round's position index, and the play button is only visible at 0.
  /// </summary>
  private int swipeIndex = 0;
  private Vector2 swipeBeginCoords = Vector2.zero;
  public Text txtScoreTitle;
  public Text txtScore;
  public List<Image> dotsRight = new List<Image>();

  /// <summary>
  /// Gap in canvas units between neighbouring rounds, added on top of the half-canvas width each
  /// round takes.
  /// </summary>
  private static float offsetX = 20f;

  public UIControllerRowTournament getController() {
    return base.getController() as UIControllerRowTournament;
  }

  private float getScreenWidth() {
    return Singleton<CanvasMainscreen>.Instance.getWidth() / 2f;
  }

  public Vector2 getSwipeDistance() {
    return new Vector2(this.getScreenWidth() + UIViewRowTournament.offsetX, 0f);
  }

  /// <summary>
  /// Counts slots from the right, using the number of previous games. With 3 previous games, round
  /// index 4 maps to 0 and round index 1 maps to 3. The result is compared with the absolute value
  /// of swipeIndex.
  /// </summary>
  public float getRoundPositionIndex(UIRowTournamentRound round) {
    return Singleton<TournamentManager>.Instance.getPreviousGames().Count - (round.linkedGameRound.getIndex() - 1);
  }

  /// <summary>
  /// Example: a half width of 540 and a position index of 2 give x = -(540*3) - 20*2 = -1660, so
  /// each slot sits 560 units further left.
  /// </summary>
  public Vector3 getRoundPosition(UIRowTournamentRound round) {
    float roundPositionIndex = this.getRoundPositionIndex(round);
    return new Vector3(-(this.getScreenWidth() * (roundPositionIndex+1)) - (UIViewRowTournament.offsetX*roundPositionIndex), 0f, 0f);
  }

  public float getRoundAlpha(UIRowTournamentRound round) {
    // The focused round is fully opaque and every other round is at half opacity.
    return (this.getRoundPositionIndex(round) == Mathf.Abs(this.swipeIndex) ? 1f : 0.5f);
  }

  public override void refresh() {
    this.btnGiveUp.gameObject.SetActive(false);

    RectTransform rtrContainer = this.container.GetComponent<RectTransform>();
    // Moves the container back to x 0 together with swipeIndex 0. The two must change together, or
    // the alpha and focus checks would point at the wrong round.
    rtrContainer.anchoredPosition = new Vector2(0f, rtrContainer.anchoredPosition.y);

    this.swipeIndex = 0;

    // Right player pseudo
    string RightPlayer = Singleton<UserManager>.Instance.currentUser.getNickname();
    this.txtPlayerRight.text = RightPlayer;
  }

  public override IEnumerator begin() {
    // Slides the give-up button from 250 units left of centre to x 0 at the same height.
    this.displayButton(this.btnGiveUp, new Vector2(-250f, -590f));
    yield return 0;
  }

  public override void reset() {
    this.clearRounds();
  }

  /// <summary>
  /// Snaps the button to the given position, then tweens it to (0, -590) over 0.2 s.
  /// </summary>
  public void displayButton(UIButton button, Vector3 position) {
    button.gameObject.SetActive(true);
    RectTransform rtr = button.GetComponent<RectTransform>();
    rtr.anchoredPosition = position;
    DOTween.To( () => { return rtr.anchoredPosition; }, x => rtr.anchoredPosition = x, new Vector2(0f, -590f), 0.2f).SetEase(Ease.OutSine);
  }

  public void clearRounds() {
    this.container.transform.DestroyChildren();
    // Once this runs, btnPlay is null, so a new button must be assigned before any method that
    // reads it.
    this.getController().btnPlay = null;
  }

  public override IEnumerator end() {
    this.btnGiveUp.gameObject.SetActive(false);

    yield return 0;
  }

  /// <summary>
  /// Clears the rounds and shows the give-up button only while the current user is in a tournament.
  /// </summary>
  public void onUpdateCurrentGame() {
    this.reset();
    this.btnGiveUp.setActive(false);

    if (Singleton<UserManager>.Instance.currentUser.tournaments.inTournament()) {
      this.btnGiveUp.setActive(true);
    }
  }

  public void refreshRound(UIRowTournamentRound round) {
    round.transform.SetParent(this.container.transform);
    round.transform.localScale = Vector3.one;
    // Places the round at its slot, then fades its alpha from 0 to 1 if it is focused, or to 0.5
    // otherwise.
    round.transform.localPosition = this.getRoundPosition(round);

    CanvasGroup grpCanvas = round.GetComponent<CanvasGroup>();
    grpCanvas.alpha = 0f;

    this.refreshRoundAlpha(round);
  }

  /// <summary>
  /// Resets the first three dots, then marks the first Count minus P1Score dots as lost. With 3
  /// dots and P1Score 1, dots 0 and 1 get dotLose. A P1Score at or above Count marks none.
  /// </summary>
  public void refreshScores(int P1Score) {
    for (int i = 0; i < 3; i++) {
      this.dotsRight[i].sprite = this.dotDefault;
    }

    for (int i = 0; i < this.dotsRight.Count - P1Score; i++) {
      this.dotsRight[i].sprite = this.dotLose;
    }

    this.txtScore.text = Singleton<UserManager>.Instance.currentUser.tournaments.tournament.getScore().ToString();
  }

  /// <summary>
  /// Finds the rightmost dot that shows the lose sprite, matched by sprite name. It shows that dot
  /// as default, spins it 360 degrees around y after 1 s, and restores the lose sprite 0.2 s into
  /// the spin. Only one dot is animated.
  /// </summary>
  public IEnumerator updateDotWithRound(UIRowTournamentRound round) {
    if (this.dotsRight != null) {
      for (int i = 2; i >= 0; i--) {
        Image dot = this.dotsRight[i];
        if (dot.sprite.name == this.dotLose.name) {
          dot.sprite = this.dotDefault;

          yield return new WaitForSeconds(1f);
          dot.transform.DORotate(new Vector3(0f, 360f, 0f), 0.4f, RotateMode.LocalAxisAdd);
          yield return new WaitForSeconds(0.2f);

          dot.sprite = this.dotLose;

          break;
        }
      }
    }
  }

  public void refreshRoundAlpha(UIRowTournamentRound round) {
    CanvasGroup grp = round.GetComponent<CanvasGroup>();

    DOTween.To(() => { return grp.alpha; }, x => grp.alpha = x, this.getRoundAlpha(round), 0.1f);
  }

  /// <summary>
  /// With refreshRound set to true, re-tweens every round's alpha to match the current swipeIndex.
  /// </summary>
  public void refreshDotsAlpha(bool refreshRound = false) {
    UIRowTournamentRound currentRound = null;
    foreach(UIRowTournamentRound round in this.getController().rounds) {
      if (refreshRound) {
        this.refreshRoundAlpha(round);
      }
      if (Mathf.Abs(this.swipeIndex) == this.getRoundPositionIndex(round)) {
        currentRound = round;
      }
    }
  }

  /// <summary>
  /// Gives full opacity to dots that show the lose sprite and half opacity to the rest.
  /// </summary>
  private void highlightDots() {
    for (int i = 0; i < 3; i++) {
      if (dotsRight[i].sprite.name == this.dotLose.name) {
        dotsRight[i].color = new Color(1f, 1f, 1f, 1f);
      } else {
        dotsRight[i].color = new Color(1f, 1f, 1f, 0.5f);
      }
    }
  }

  /// <summary>
  /// Gives full opacity only to the given dot; passing null drops all three dots to half.
  /// </summary>
  private void highlightDot(Image dot = null) {
    for (int i = 0; i < 3; i++) {
      if (dotsRight[i] == dot) {
        dotsRight[i].color = new Color(1f, 1f, 1f, 1f);
      } else {
        dotsRight[i].color = new Color(1f, 1f, 1f, 0.5f);
      }
    }
  }

  public void refreshBtnPlay() {
    GameObject goBtnPlay = this.getController().btnPlay.gameObject;

    goBtnPlay.transform.localScale = Vector3.one;
    goBtnPlay.transform.localPosition = new Vector3(0, -290f, 0);

    // Clicks on the play button run the controller's play().
    this.getController().btnPlay.callback += this.OnClickBtnPlay;

    // State of the player
    switch(Singleton<TournamentManager>.Instance.getState()) {
      case GameConfig.TOURNAMENT_USER_STATE.SELECT_FAVORITE_CATEGORY:
        this.getController().btnPlay.setActive(true);
        this.getController().btnPlay.label.text = TextManager.GetText("row_score_round_play").ToUpper();
        break;

      case GameConfig.TOURNAMENT_USER_STATE.VIEW_RESULT:
        this.getController().btnPlay.setActive(true);
        this.getController().btnPlay.label.text = TextManager.GetText("row_score_round_rewards").ToUpper();
        break;

      default:
        this.getController().btnPlay.setActive(false);
        this.getController().btnPlay.label.text = TextManager.GetText("row_score_round_waiting").ToUpper();
        break;
    }
  }

  //
  // Start a coroutine to update the specified round
  //
  public void prepareRound(UIRowTournamentRound rowRound, int score) {
    this.StartCoroutine(this.updateRound(rowRound, score));
  }

  public IEnumerator updateRound(UIRowTournamentRound rowRound, int score) {
    // Keeps the back button and the play button hidden until the sequence below finishes.
    Singleton<CanvasMainscreen>.Instance.header.btnBack.setActive(false);
    GameObject goBtnPlay = this.getController().btnPlay.gameObject;
    goBtnPlay.SetActive(false);

    // The sign of the distance from the focused slot (-swipeIndex) picks the direction, and its
    // absolute value sets how many single-step swipes to make.
    float distanceSwipeIndexRoundIndex = this.getRoundPositionIndex(rowRound) + this.swipeIndex;
    UIViewRowTournament.SWIPE_DIRECTION direction = (distanceSwipeIndexRoundIndex < 0f ? UIViewRowTournament.SWIPE_DIRECTION.LEFT : UIViewRowTournament.SWIPE_DIRECTION.RIGHT);
    for (int i = 0; i < Mathf.Abs(distanceSwipeIndexRoundIndex); i++) {
      // Steps without tweening, so the container is already at its final slot before the round is
      // repositioned.
      this.swipeRounds(direction, false);
    }

    // Hack to avoid durty mask due to tweening of the btnMenu
    float posY = rowRound.transform.position.y;

    foreach (UIRowTournamentRound round in this.getController().rounds) {
      if (round.linkedGameRound.getIndex() == rowRound.linkedGameRound.getIndex()) {
        // Moves the round whose game index matches onto rowRound's world position, then slides its
        // y to 0 after a 0.33 s delay.
        round.transform.position = new Vector3(rowRound.transform.position.x, posY, rowRound.transform.position.z);
        RectTransform roundRtr = round.GetComponent<RectTransform>();
        DOTween.To(() => { return roundRtr.anchoredPosition; }, x => roundRtr.anchoredPosition = x, new Vector2(roundRtr.anchoredPosition.x, 0f), 0.25f).SetEase(Ease.OutExpo).SetDelay(0.33f);
        break;
      }
    }

    rowRound.gameObject.SetActive(false);
    // For a finished round, the dot animation runs, then after 2 s the strip steps one slot back
    // to the left.
    if (rowRound.isFinished) {
      this.StartCoroutine(this.updateDotWithRound(rowRound));
      yield return new WaitForSeconds(2f);
      this.swipeRounds(UIViewRowTournament.SWIPE_DIRECTION.LEFT);
    }
    yield return new WaitForSeconds(1f);

    Singleton<CanvasMainscreen>.Instance.header.btnBack.setActive(true);
    this.showbtnPlay();
  }

  private void showbtnPlay() {
    GameObject goBtnPlay = this.getController().btnPlay.gameObject;
    goBtnPlay.SetActive(true);
    Vector3 position = goBtnPlay.transform.localPosition;
    goBtnPlay.transform.localPosition -= new Vector3(0, 300, 0);
    DOTween.To(() => { return goBtnPlay.transform.localPosition; }, x => goBtnPlay.transform.localPosition = x, position, 0.25f).SetEase(Ease.OutExpo);
  }

  public void swipeToRound(UIRowTournamentRound round) {
    if (this.getRoundPositionIndex(round) < Mathf.Abs(this.swipeIndex)) {
      this.swipeRounds(UIViewRowTournament.SWIPE_DIRECTION.LEFT);
    } else if (this.getRoundPositionIndex(round) > Mathf.Abs(this.swipeIndex)) {
      this.swipeRounds(UIViewRowTournament.SWIPE_DIRECTION.RIGHT);
    }
  }

  private void swipeRounds(UIViewRowTournament.SWIPE_DIRECTION direction, bool tween = true) {
    RectTransform rtr = this.container.GetComponent<RectTransform>();
    Vector2 posTarget = rtr.anchoredPosition;

    // Allows a RIGHT step only while swipeIndex is above minus the number of previous games, so
    // the strip never passes the last round.
    if (direction == UIViewRowTournament.SWIPE_DIRECTION.RIGHT && this.swipeIndex > -Singleton<TournamentManager>.Instance.getPreviousGames().Count) {
      this.swipeIndex--;

      posTarget += this.getSwipeDistance();
      if (tween) {
        DOTween.To(() => { return rtr.anchoredPosition; }, x => rtr.anchoredPosition = x, posTarget, 0.33f).SetEase(Ease.OutBack);
      } else {
        rtr.anchoredPosition = posTarget;
      }
    }

    // Allows a LEFT step only while swipeIndex is below 0, which is the first slot.
    if (direction == UIViewRowTournament.SWIPE_DIRECTION.LEFT && this.swipeIndex < 0) {
      this.swipeIndex++;

      posTarget -= this.getSwipeDistance();
      if (tween) {
        DOTween.To(() => { return rtr.anchoredPosition; }, x => rtr.anchoredPosition = x, posTarget, 0.33f).SetEase(Ease.OutBack);
      } else {
        rtr.anchoredPosition = posTarget;
      }
    }

    // Re-fades every round, shows the play button only at slot 0, and tells the controller which
    // slot is now focused.
    this.refreshDotsAlpha(true);
    CanvasGroup grp = this.getController().btnPlay.GetComponent<CanvasGroup>();
    DOTween.To(() => { return grp.alpha; }, x => grp.alpha = x, this.swipeIndex == 0 ? 1f : 0f, 0.25f);

    this.focusOnCurrentRound();
  }

  public void OnSwipeBegin(BaseEventData data) {
    PointerEventData pointerData = data as PointerEventData;
    this.swipeBeginCoords = pointerData.position;
  }

  public void OnSwipeEnd(BaseEventData data) {
    PointerEventData pointerData = data as PointerEventData;
    Vector2 swipeEndCoords = pointerData.position;
    // Example: a drag from x 500 to x 700 gives -200, which is a RIGHT swipe. Drags of 100 pixels
    // or less are ignored.
    float swipeDeltaX = this.swipeBeginCoords.x - swipeEndCoords.x;
    if (Mathf.Abs(swipeDeltaX) > 100f) {
      this.swipeRounds((swipeDeltaX < 0f ? UIViewRowTournament.SWIPE_DIRECTION.RIGHT : UIViewRowTournament.SWIPE_DIRECTION.LEFT));
    }
  }

  public void focusOnCurrentRound() {
    // The controller receives the absolute slot number, matching the rounds' position index.
    this.getController().focusOnRound(Mathf.Abs(this.swipeIndex));
  }

  public void OnClickBtnPlay() {
    this.getController().play();
  }

  public void OnClickBtnGiveUp() {
    Singleton<UIManager>.Instance.popupShow(UIManager.UIPOPUP.UIGIVEUP);
  }
}
