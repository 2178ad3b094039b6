/*
 * Plays the opening sequence of a header and footer pair on the popup canvas. close slides both
 * panels to the centre, and the footer's completion calls onBoxClosed, which runs display. display
 * has show size the panels, preloads and then hides the UI a frame apart, and has wait poll until
 * CanvasManager reports the APIs ready. open then slides both panels off screen, sends the main
 * screen home and schedules the opening sound. When the header's slide finishes, the header is
 * deactivated and app-ready is dispatched.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UIBox : MonoBehaviour
{
    #region ATTRIBUTES

    public GameObject logo;
    public GameObject header;
    public GameObject footer;

    private float coef = 1f;

    private float panelHeight;

    private int pollCount = 0;

    #endregion

    #region BEHAVIORS

    #region INIT

    private void Start() {
        Canvas canvas = Singleton<CanvasPopup>.Instance.GetComponent<Canvas>();
        // Scale from canvas pixels to a 1136-unit reference height; with a 1920 px canvas, coef ≈
        // 0.592.
        coef = 1136f / canvas.pixelRect.height;

        // Height × coef reduces to 1136, so panelHeight is half of that, 568; for example, 1920 ×
        // 0.592 / 2 ≈ 568.
        panelHeight = canvas.pixelRect.height * coef / 2f;
    }

    #endregion

    #region OPEN

    public void show() {

        Singleton<CanvasPopup>.Instance.gameObject.SetActive(true);

        header.SetActive(true);
        RectTransform rtrHeader = header.GetComponent<RectTransform>();
        rtrHeader.sizeDelta = new Vector2(rtrHeader.sizeDelta.x, panelHeight);

        footer.SetActive(true);
        RectTransform rtrFooter = footer.GetComponent<RectTransform>();
        rtrFooter.sizeDelta = new Vector2(rtrFooter.sizeDelta.x, panelHeight);

    }

    public void hide() {
        header.SetActive(false);
        footer.SetActive(false);
    }

    public IEnumerator display() {

        show();

        // yield return 0 waits one frame, so preload and hideAll each run on a later frame than
        // the step before them.
        yield return 0;

        Singleton<UIManager>.Instance.preload();

        yield return 0;

        Singleton<UIManager>.Instance.hideAll();

        yield return 0;

        wait();
    }

    /// <summary>
    /// Polls every 0.25 s until the online services are ready, then opens once; pollCount counts
    /// the polls.
    /// </summary>
    private void wait()
    {
        pollCount++;

        if (Singleton<CanvasManager>.Instance.isAPIsReady)
        {
            open();
        }
        else
        {
            // A zero-length tween on a throwaway int acts as a 0.25 s timer whose completion calls
            // wait again, so polling repeats until the APIs are ready.
            int _i = 0;
            DOTween
                .To(()=>_i, x=> {_i = x;}, 1, 0)
                .SetDelay(0.25f)
                .OnComplete(wait);
        }
    }

    private void open() {

        float duration = 0.5f;

        RectTransform headerT = header.GetComponent<RectTransform>();
        RectTransform footerT = footer.GetComponent<RectTransform>();

        // Timeline from the call: the footer settles to y = -8 between 0.5 and 0.6 s. At 1.25 s
        // the header rises to panelHeight + 84 (652 with 568) and the footer drops to -panelHeight
        // - 100 (-668).
        DOTween
            .To(()=>footerT.anchoredPosition, x=> {footerT.anchoredPosition = x;}, new Vector2(0, -8), 0.1f)
            .SetDelay(duration);

        DOTween
            .To(()=>headerT.anchoredPosition, x=> {headerT.anchoredPosition = x;}, new Vector2(0, panelHeight + 84), 0.5f)
            .SetDelay(duration + 0.75f).SetEase(Ease.OutBack)
            .OnComplete(onHeaderHidden);

        DOTween
            .To(()=>footerT.anchoredPosition, x=> {footerT.anchoredPosition = x;}, new Vector2(0, -panelHeight - 100), 0.3f)
            .SetDelay(duration + 0.75f).SetEase(Ease.OutSine)
            .OnComplete(onFooterHidden);

        Singleton<UIManager>.Instance.hideAll();
        Singleton<CanvasMainscreen>.Instance.goToHome();

        Invoke("playStartSound", duration + 0.5f);
    }

    #endregion

    #region CLOSE

    public IEnumerator close()
    {
        RectTransform headerT = header.GetComponent<RectTransform>();

        headerT.gameObject.SetActive(true);
        DOTween
            .To(()=>headerT.anchoredPosition, x=> {headerT.anchoredPosition = x;}, Vector2.zero, 0.3f)
            .SetEase(Ease.OutSine);

        RectTransform footerT = footer.GetComponent<RectTransform>();
        footer.gameObject.SetActive(true);
        DOTween
            .To(()=>footerT.anchoredPosition, x=> {footerT.anchoredPosition = x;}, Vector2.zero, 0.3f)
            .SetEase(Ease.OutSine)
            .OnComplete(onBoxClosed);

        yield return 0;

    }


    #endregion

    #endregion

    #region API

    public void onBoxClosed() {
        StartCoroutine(display());
    }

    public void playStartSound() {
        Singleton<AudioManager>.Instance.playAudio("11_Opening_The_Box", 1.0f, false);
    }

    #endregion

    #region HANDLER

    private void onHeaderHidden() {
        header.SetActive(false);
        Singleton<UIManager>.Instance.dispatchAppIsReady();
    }

    private void onFooterHidden() {
        footer.SetActive(false);
    }

    #endregion
}
