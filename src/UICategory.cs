/*
 * Draws one category card and animates it through its states. refresh binds a Category and resets
 * the card to a collapsed 360x120 look, with the label transparent and the bonus text hidden.
 * select widens the card and slides the icon and label into place, unselect pushes the card
 * sideways, and focus reveals the bonus line. pointerDown and pointerUp swap the two colours for a
 * press effect, so refresh must run before any of them to set category.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

using AssemblyCSharp;

public class UICategory : MonoBehaviour {
    public Image imgBG;
    public Image imgIcon;
    public Text label;
    public Text txtBonus;

    public Category category;

    void Start() {
        reset();
    }

    public void reset() {
    }

    public void refresh(Category cat) {
        category = cat;
        RectTransform rtr = imgBG.GetComponent<RectTransform>();
        rtr.sizeDelta = new Vector2(360, 120);
        imgBG.color = category.getColor("bgColor"); 
        imgIcon.sprite = category.getIcon();
        imgIcon.color = category.getIconColor();
        imgIcon.transform.localPosition = Vector3.zero;
        // The label keeps the RGB of the text colour but starts at alpha 0, so the DOFade in
        // select fades it in.
        label.color = new Color(category.getColor("txtColor").r, category.getColor("txtColor").g, category.getColor("txtColor").b, 0);
        label.text = TextManager.GetText(category.getName()).ToUpper();
        txtBonus.gameObject.SetActive(false);
    }

    public void select() {
        RectTransform imgBGRTR = imgBG.GetComponent<RectTransform>();
        // The background grows from 360 to 530 wide between 0.1 s and 0.3 s; the icon and label
        // tweens start at 0.5 s, after the widening is done.
        DOTween.To(()=> imgBGRTR.sizeDelta, x=> imgBGRTR.sizeDelta = x, new Vector2(530, 120), 0.2f).SetDelay(0.1f);
        imgIcon.transform.DOLocalMoveX(-190, 0.5f).SetDelay(0.5f).SetEase(Ease.OutExpo);
        label.transform.localPosition = new Vector3(-512, -16f, 0);
        label.transform.DOLocalMoveX(-128, 0.5f).SetDelay(0.5f).SetEase(Ease.OutExpo);
        label.DOFade(1f, 0.25f).SetDelay(0.5f);
    }

    public void unselect() {
        float offsetX = 170;
        // Pushes the card away from the centre by 170: a card at x = -100 goes to -270, and one at
        // x = 100 goes to 270; x = 0 counts as the right side.
        float destX = this.transform.localPosition.x < 0 ? this.transform.localPosition.x-offsetX : this.transform.localPosition.x+offsetX;
        this.transform.DOLocalMoveX(destX, 0.2f).SetDelay(0.2f);
    }

    public void pointerDown() {
        imgBG.color = category.getColor("txtColor");
        label.color = category.getColor("bgColor");
    }

    public void pointerUp() {
        imgBG.color = category.getColor("bgColor");
        label.color = category.getColor("txtColor");
    }

    public void focus() {
        txtBonus.gameObject.SetActive(true);
        // The bonus text starts white and fully transparent, then DOColor fades it to the category
        // text colour.
        txtBonus.color = new Vector4(1, 1, 1, 0);
        txtBonus.text = TextManager.GetText("categories_question_bonus");
        txtBonus.transform.localPosition = new Vector3(-256, -14f, 0);
        txtBonus.transform.DOLocalMoveX(-128, 0.5f).SetDelay(0.1f).SetEase(Ease.OutExpo);
        txtBonus.DOColor(category.getColor("txtColor"), 0.25f).SetDelay(0.1f);
    }
}
