/*
 * Runs the versus intro. begin turns off main-screen scrolling, starts the jingle and the intro
 * tweens, and waits versusDuration seconds. versusEnd then fades the jingle and opens the
 * categories menu in NORMAL mode. translate fills in both nicknames from the current game.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;

public class UIViewVersus : UIView {
  public Text pseudo1;
  public Text pseudo2;
  private AudioSource audioSource;
  private float versusDuration = 3f; // Seconds

  public void stopAudioSource() {
    if (this.audioSource == null) { return; }
    this.audioSource.Stop();
    // Clearing the reference lets the next playAudioSource call start a new jingle.
    this.audioSource = null;
  }

  public void playAudioSource(float volume) {
    // Leaves a jingle that is still playing alone, so repeated calls don't restart it.
    if (this.audioSource != null && this.audioSource.isPlaying) { return; }

    this.audioSource = Singleton<AudioManager>.Instance.playAudio("19_Jingle_Versus", 0f, false);
    // DOFade tweens the source's volume to the requested level over 2 seconds.
    this.audioSource.DOFade(volume, 2f);
  }

  public override void refresh() {
  }

  public override void translate() {
    // A language switch translates this view too, also while no match has been opened.
    if (Singleton<GameManager>.Instance.currentGame == null) { return; }
    // Left player pseudo
    this.pseudo1.text = Singleton<UserManager>.Instance.currentUser.getNickname();

    // Right player pseudo
    this.pseudo2.text = Singleton<GameManager>.Instance.currentGame.getOpponent().getNickname();
    // An opponent with an empty nickname is shown with the localized random-nickname text.
    if (this.pseudo2.text == string.Empty) {
      this.pseudo2.text = TextManager.GetText("account_nickname_random");
    }
  }

  public override IEnumerator begin() {
    Singleton<CanvasMainscreen>.Instance.turnOffScrollRect();
    this.playAudioSource(1f);
    this.tweenBG();
    this.tweenPseudos();
    this.tweenDisc();
    this.tweenSeparator();
    this.tweenRadial();

    yield return new WaitForSeconds(versusDuration);

    StartCoroutine(versusEnd());
  }

  public void tweenBG() {
  }

  public void tweenPseudos() {
  }

  public void tweenPseudos2() {
  }

  public void tweenDisc() {
  }

  public void tweenSeparator() {
  }

  public void tweenRadial() {
  }

  public IEnumerator versusEnd() {
    // The 6 s fade outlasts this coroutine, so the jingle keeps playing, quieter, into the
    // categories menu.
    this.audioSource.DOFade(0.25f, 6f);
    yield return new WaitForSeconds(0.5f);
    UIControllerCategories.currentMode = UIControllerCategories.MODE.NORMAL;
    Singleton<UIManager>.Instance.goTo(UIManager.UIMENU.UICATEGORIES);
  }
}
