/*
 * Runs the category-picking screen. refresh hides the play button below the screen and fills the
 * cards from the available category ids, taken from the normal game's last round or the
 * tournament's current game according to currentMode. begin waits half a second, turns off
 * scrolling, starts the versus audio, shows the play button and enables the cards. Clicking play
 * locks the cards, stops the audio, moves the decks under the header and calls the controller's
 * play after 0.4 s.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using AssemblyCSharp;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;
using UnityEngine.UI;

public class UIViewCategories : UIView {
    public GameObject container;

    public Text txtTitle;

    public UIButtonText btnPlay;

    public Text lblRound;

    public List<GameObject> categoryCards = new List<GameObject>();

    private AudioSource audioSource;

    public UIControllerCategories getController() {
        return base.getController() as UIControllerCategories;
    }

    public UIHeaderCategories getHeader() {
        return base.getHeader() as UIHeaderCategories;
    }

    override public void refresh() {
        btnPlay.gameObject.SetActive(false);
        RectTransform r = btnPlay.GetComponent<RectTransform>();
        // The button is parked at y -1136 so enableBtnPlay can slide it up to -575.
        r.anchoredPosition = new Vector2(0, -1136);
        List<int> categoryIds = new List<int>();
        if (UIControllerCategories.currentMode == UIControllerCategories.MODE.NORMAL) {
            categoryIds = GameManager.Instance.currentGame.getLastRound().getAvailableCategories();
        }
        if (UIControllerCategories.currentMode == UIControllerCategories.MODE.TOURNAMENT) {
            categoryIds = TournamentManager.Instance.getCurrentGame().getAvailableCategories();
        }
        // Cards are filled only when there are at least three ids. Each id writes the card at the
        // same index, so categoryCards needs at least as many entries as there are ids.
        if (categoryIds.Count >= 3) {
            Category category = new Category();
            for (int i=0; i<categoryIds.Count; i++) {
                category = GameManager.Instance.getCategory(categoryIds[i]);
                categoryCards[i].transform.Find("Text").GetComponent<Text>().text = TextManager.GetText(category.getName()).ToUpper();
                categoryCards[i].transform.Find("Symbol").GetComponent<Image>().sprite = category.getIcon();
                categoryCards[i].transform.Find("Symbol").GetComponent<Image>().color = category.getIconColor();
                // Cards are moved to the end in id order, so their sibling order follows the id
                // list and the last id is drawn on top.
                categoryCards[i].transform.SetAsLastSibling();
            }
        }
    }

    override public IEnumerator begin() {
        yield return new WaitForSeconds(0.5f); //we wait for this ui to be fully displayed
        CanvasMainscreen.Instance.turnOffScrollRect();
        // The versus view holds the audio source: begin starts it here, and OnClickBtnPlay stops
        // it.
        UIViewVersus view = UIManager.Instance.getView(UIManager.UIMENU.UIVERSUS) as UIViewVersus;
        view.playAudioSource(0.25f);
        btnPlay.gameObject.SetActive(true);
        foreach (GameObject category in categoryCards) {
            category.GetComponent<Button>().interactable = true;
        }
    }

    void setBtnToPick() {
        btnPlay.label.text = TextManager.GetText("categories_stop").ToUpper();
    }
    
    void setBtnToPlay() {
        btnPlay.label.text = TextManager.GetText("categories_play").ToUpper();
    }

    public void enableBtnPlay() {
        btnPlay.setActive(true);
        setBtnToPlay();
        RectTransform rtr = btnPlay.GetComponent<RectTransform>();
        DOTween.To(()=> rtr.anchoredPosition, x=> rtr.anchoredPosition = x, new Vector2(0, -575), 0.5f).SetEase(Ease.OutExpo);
    }

    public void moveDeck(UIButtonText deck, GameObject placeholder) {
        Vector3 destination = placeholder.transform.position;
        // The deck moves in world space; it is reparented to the placeholder and rescaled only
        // when the tween completes, so it does not jump during the flight.
        DOTween.To(()=> deck.transform.position, x=> deck.transform.position = x, destination, 0.5f).SetEase(Ease.OutExpo).OnComplete(()=> {
            deck.transform.SetParent(placeholder.transform);
            deck.transform.localScale = Vector3.one;
        });
    }

    IEnumerator prepareToLeave() {
        btnPlay.setActive(false);
        foreach(UIButtonText deck in getController().decks) {
            tweenDeck(deck);
        }
        // The controller's play runs 0.4 s after the decks have moved.
        yield return new WaitForSeconds(0.4f);
        getController().play();
    }

    void tweenDeck(UIButtonText deck) {
        deck.transform.SetParent(getHeader().transform);
    }

    public void OnClickBtnPlay()
    { 
        // Cards are disabled first, so no second pick can happen during the 0.4 s wait.
        foreach (GameObject category in categoryCards) {
            category.GetComponent<Button>().interactable = false;
        }     
        btnPlay.setActive(false);    
        StartCoroutine(prepareToLeave());
        UIViewVersus view = UIManager.Instance.getView(UIManager.UIMENU.UIVERSUS) as UIViewVersus;
        view.stopAudioSource();
        BgSound.Instance.OnMatchBegin();
    }
}
