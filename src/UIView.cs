/*
 * Base for full-screen menu views with slide transitions. show activates antiBounce, has UIManager
 * refresh the view, waits a frame and activates it, then either places it at the centre or slides
 * it in from the side given by direction. showDone has UIManager begin the view, turns antiBounce
 * off and resizes the container a frame later. hide has UIManager end the view, waits a frame, and
 * either finishes at once or slides the view off before UIManager resets it and it is deactivated.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class UIView : UINode
{
    public virtual void Start()
    {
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

    public static int getCoefByDirection(UIManager.DIRECTION direction)
    {
        // RIGHT gives 1; every other direction gives -1, including NONE, which show and hide
        // handle before calling this.
        return (direction == UIManager.DIRECTION.RIGHT ? 1 : -1);
    }

    public virtual void translate()
    {
    }

    public virtual void refresh()
    {
    }

    /** When the view is displayed and again everytime it has focus (ie: when the popupscore is shut) */
    public virtual IEnumerator begin()
    {
        yield return 0;
    }

    /** When the view is fully hidden */
    public virtual IEnumerator end()
    {
        yield return 0;
    }

    /** Called after the view has been turned off */
    public virtual void reset()
    {
    }


    public void showStart()
    {
        // antiBounce stays active from here until showDone.
        Singleton<CanvasMainscreen>.Instance.antiBounce.SetActive(true);
        Singleton<UIManager>.Instance.refreshUI(this);
    }

    public IEnumerator show(UIManager.DIRECTION direction)
    {
        this.showStart();
        yield return 0;
        this.gameObject.SetActive(true);

        if (direction == UIManager.DIRECTION.NONE)
        {
            RectTransform rtr = this.GetComponent<RectTransform>();
            rtr.anchoredPosition = Vector2.zero;
            showDone();
        }
        else
        {
            int coef = UIView.getCoefByDirection(direction);
            RectTransform rtr = this.GetComponent<RectTransform>();
            // With RIGHT the view starts at x 640; with LEFT it starts at -640. Either way it
            // slides to 0 in 0.15 s.
            rtr.anchoredPosition = new Vector2(640 * coef, 0);

            DOTween.To(() => rtr.anchoredPosition, x => rtr.anchoredPosition = x, Vector2.zero, 0.15f).SetEase(Ease.OutSine).OnComplete(this.showDone);
        }
    }

    public void showDone()
    {
        Singleton<UIManager>.Instance.beginUI(this);
        Singleton<CanvasMainscreen>.Instance.antiBounce.SetActive(false);

        StartCoroutine(resizeApp());
    }

    public IEnumerator resizeApp()
    {
        // The resize runs one frame after showDone.
        yield return 0;

        Singleton<CanvasMainscreen>.Instance.container.GetComponent<UIAutoResize>().resize();
        Singleton<CanvasMainscreen>.Instance.ResetPosition();
    }

    public void hideStart()
    {
        Singleton<UIManager>.Instance.endUI(this);
    }

    public IEnumerator hide(UIManager.DIRECTION direction)
    {
        hideStart();
        yield return 0;

        if (direction == UIManager.DIRECTION.NONE)
        {
            hideDone();
        }
        else
        {
            int coef = UIView.getCoefByDirection(direction);
            RectTransform rtr = this.GetComponent<RectTransform>();

            // Exits to the side opposite its coefficient: with RIGHT it moves to x -640 while the
            // incoming view enters from 640.
            DOTween.To(() => rtr.anchoredPosition, x => rtr.anchoredPosition = x, new Vector2(-640 * coef, 0), 0.15f).SetEase(Ease.OutSine).OnComplete(this.hideDone);
        }
    }

    public void hideDone()
    {
        Singleton<UIManager>.Instance.resetUI(this);
        // Deactivated after resetUI, so reset runs while the object is still active.
        this.gameObject.SetActive(false);
    }
}
