/*
 * Category banner shown above questions. show is a coroutine that plays a sound and styles the
 * label, background and icon from the category. It then grows the background, slides the label in,
 * drifts it, slides it out and collapses the background, waiting 0.5 + 0.2 + 1 + 0.2 + 0.5 = 2.4 s
 * in all.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UISubHeaderQuestions : UITemplate
{
    public Image bgCategory;
    public Text lblCategory;
    public Image iconCategory;

    public IEnumerator show(Category category)
    {
        Singleton<AudioManager>.Instance.playAudio("27_View_Category", 0.5f, false);

        this.lblCategory.gameObject.SetActive(false);
        // The label starts at x -700 and stays hidden until the background has grown.
        this.lblCategory.transform.localPosition = new Vector3(-700, -5, 0);
        this.lblCategory.color = category.getColor("txtColor");
        this.lblCategory.text = TextManager.GetText(category.getName()).ToUpper();

        this.bgCategory.gameObject.SetActive(true);
        // The background starts at zero height and opens over 0.25 s, inside the 0.5 s wait that
        // follows.
        this.bgCategory.transform.localScale = new Vector3(1, 0, 1);
        this.bgCategory.color = category.getColor("bgColor");
        this.bgCategory.transform.DOScale(Vector3.one, 0.25f).SetEase(Ease.OutExpo);

        this.iconCategory.sprite = category.getIcon();
        this.iconCategory.color = category.getIconColor();

        yield return new WaitForSeconds(0.5f);

        this.lblCategory.gameObject.SetActive(true);
        // The label moves from -700 to -200 in 0.2 s, then from -200 to -100 over a second, then
        // out to 500.
        DOTween.To(() => this.lblCategory.transform.localPosition, x => this.lblCategory.transform.localPosition = x, new Vector3(-200, -5, 0), 0.2f).SetEase(Ease.OutSine);
        yield return new WaitForSeconds(0.2f);
        DOTween.To(() => this.lblCategory.transform.localPosition, x => this.lblCategory.transform.localPosition = x, new Vector3(-100, -5, 0), 1f);
        yield return new WaitForSeconds(1);
        
        DOTween.To(() => this.lblCategory.transform.localPosition, x => this.lblCategory.transform.localPosition = x, new Vector3(500, -5, 0), 0.2f).SetEase(Ease.OutSine);
        yield return new WaitForSeconds(0.2f);

        // Collapses over 0.25 s, but the coroutine waits 0.5 s before deactivating, so the tween
        // has ended.
        this.bgCategory.transform.DOScale(new Vector3(1, 0, 0), 0.25f).SetEase(Ease.InExpo);
        yield return new WaitForSeconds(0.5f);
        this.bgCategory.gameObject.SetActive(false);
    }
}
