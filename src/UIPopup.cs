/*
 * Base popup that animates itself over the main screen. show refreshes the content, activates the
 * object, zooms the main screen out and shows the shared background, then fades its CanvasGroup
 * in; showDone notifies UIManager and runs begin. hide runs end, restores zoom and background and
 * fades out before hideDone notifies UIManager, resets and deactivates. hideQuick skips the fade.
 * Subclasses override refresh, begin, end and reset.
 */
using System.Collections;
using UnityEngine;
using DG.Tweening;

public class UIPopup : MonoBehaviour
{
    public UIManager.UIPOPUP id;

    private CanvasGroup linkedCanvasGroup;
    /// <summary>
    /// Only one fade runs at a time; each show or hide kills the previous tween before replacing
    /// it.
    /// </summary>
    private Tweener tweenCanvasAlpha;

    public virtual void Start()
    {
        // Cached here, so show and hide require a CanvasGroup on this object and Start having run.
        this.linkedCanvasGroup = this.GetComponent<CanvasGroup>();

        Singleton<UIManager>.Instance.onLanguageUpdated += translate;
    }

    public virtual void OnDestroy()
    {
        try
        {
            Singleton<UIManager>.Instance.onLanguageUpdated -= translate;
        }
        catch (System.NullReferenceException) { }
    }

    public virtual void translate()
    {
    }

    public virtual void refresh()
    {
    }

    public virtual IEnumerator begin()
    {
        yield return 0;
    }

    public virtual IEnumerator end()
    {
        yield return 0;
    }

    public virtual void reset()
    {
    }


    public void showStart()
    {
        this.refresh();
    }

    public IEnumerator show()
    {
        Singleton<CanvasPopup>.Instance.reset();

        this.showStart();
        // Waits one frame between refresh and activation.
        yield return 0;
        this.gameObject.SetActive(true);

        Singleton<CanvasMainscreen>.Instance.zoomOut();

        Singleton<CanvasManager>.Instance.canvasBackground.show(0.33f);

        this.linkedCanvasGroup.alpha = 0;
        if (this.tweenCanvasAlpha != null)
        {
            this.tweenCanvasAlpha.Kill();
        }
        // The fade waits 0.33 s, the same time passed to the background, then goes from 0 to 1 in
        // 0.2 s.
        this.tweenCanvasAlpha = DOTween.To(() => this.linkedCanvasGroup.alpha, x => this.linkedCanvasGroup.alpha = x, 1, 0.2f).SetDelay(0.33f).OnComplete(this.showDone);
    }

    public void showDone()
    {
        // Forces every running tween to its end state, not only this popup's.
        DOTween.CompleteAll();
        Singleton<UIManager>.Instance.popupShowDone();
        StartCoroutine(begin());
    }

    public void hideStart()
    {
        StartCoroutine(end());
    }

    public IEnumerator hide()
    {
        this.hideStart();
        yield return 0;

        Singleton<CanvasMainscreen>.Instance.zoomRestore();

        Singleton<CanvasManager>.Instance.canvasBackground.hide();

        if (this.tweenCanvasAlpha != null)
        {
            this.tweenCanvasAlpha.Kill();
        }
        // No delay on the way out: 0.2 s fade, then the popup canvas is hidden and hideDone runs.
        this.tweenCanvasAlpha = DOTween.To(() => this.linkedCanvasGroup.alpha, x => this.linkedCanvasGroup.alpha = x, 0, 0.2f).OnComplete(this.hideDoneFull);
    }

    void hideDoneFull()
    {
        Singleton<CanvasPopup>.Instance.hide();
        this.hideDone();
    }

    public IEnumerator hideQuick()
    {
        this.hideStart();
        yield return 0;
        // Skips the fade and the CanvasPopup hide, so alpha and the popup canvas stay as they are.
        this.hideDone();
    }

    public void hideDone()
    {
        Singleton<UIManager>.Instance.popupCloseDone();
        this.reset();
        this.gameObject.SetActive(false);
        Singleton<CanvasMainscreen>.Instance.antiBounce.SetActive(false);
    }

    public virtual void OnClickBtnOK()
    {
        Singleton<UIManager>.Instance.popupClose();
    }
}
