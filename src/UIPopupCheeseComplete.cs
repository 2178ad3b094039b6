/*
 * Popup for collecting the gold reward tied to the camembert. refresh parks the header 90 units up
 * and hides the reward widgets, begin slides everything into view, and end raises the header
 * again. The OK button asks the currency manager to use the camembert. On success, getRewards
 * plays sounds, flies the reward to the gold label and shows the new total. It then makes the
 * returned user current and closes the popup.
 */
using UnityEngine;
using DG.Tweening;

using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using Tweening = DG.Tweening;

public class UIPopupCheeseComplete : UIPopup {

    public GameObject header;
    public UILabelGold lblGold;
    public UIButtonText btnGetReward;
    public Text txtRewards;
    public GameObject reward2Container;
    public UIButtonText reward2;
    
    public override void refresh()
    {
        txtRewards.gameObject.SetActive(false);

        reward2Container.SetActive(false);
        reward2.gameObject.SetActive(true);

        //the left button in 0 position
        reward2.transform.localPosition = Vector3.zero;
        
        btnGetReward.setActive(true);

        RectTransform rt = header.GetComponent<RectTransform>();
        // The header starts at anchored y 90 so begin can tween it down to 0 in 0.1 s; end tweens
        // it back to 90.
        rt.anchoredPosition = new Vector2(0.0f, 90.0f);

        // The amount shown is read from app settings before any reply arrives.
        reward2.label.text = Singleton<SettingsManager>.Instance.appSettings.getCambertUseGoldReward().ToString();
    }

    public override IEnumerator begin()
    {
        RectTransform rtr =  header.GetComponent<RectTransform>();
        Tweening.DOTween.To(()=> rtr.anchoredPosition, x=> rtr.anchoredPosition = x, new Vector2(0.0f,0.0f), 0.1f);

        // With the two back-to-back waits, the text appears at 0.33 s and the container at 0.99 s.
        // Each slides from y -1136 to its resting y (-75 and -140) in 0.5 s.
        yield return new WaitForSeconds(0.33f);
        txtRewards.gameObject.SetActive(true);
        txtRewards.transform.localPosition = new Vector3(txtRewards.transform.localPosition.x, -1136.0f, 0.0f);
        Tweening.DOTween.To(()=> txtRewards.transform.localPosition, x=> txtRewards.transform.localPosition = x, new Vector3(txtRewards.transform.localPosition.x, -75.0f, 0.0f), 0.5f).SetEase(Tweening.Ease.OutExpo);

        yield return new WaitForSeconds(0.33f);

        yield return new WaitForSeconds(0.33f);
        reward2Container.gameObject.SetActive(true);
        reward2Container.transform.localPosition = new Vector3(reward2Container.transform.localPosition.x, -1136.0f, 0.0f);
        Tweening.DOTween.To(()=> reward2Container.transform.localPosition, x=> reward2Container.transform.localPosition = x, new Vector3(reward2Container.transform.localPosition.x, -140.0f, 0.0f), 0.5f).SetEase(Tweening.Ease.OutExpo);
    }

    public override IEnumerator end()
    {
        RectTransform rtr = header.GetComponent<RectTransform>();
        Tweening.DOTween.To(()=> rtr.anchoredPosition, x=> rtr.anchoredPosition = x, new Vector2(0.0f,90.0f), 0.1f);
        yield return 0;
    }

    public override void OnClickBtnOK()
    {
        btnGetReward.setActive(false);
        TaskAccountCamembertUse task = Singleton<UserCurrencyManager>.Instance.useCamembert();
        task.onTaskSucceeded += delegate (Task obj) {
            StartCoroutine(getRewards(task.request.reward, task.request.user));
        };
    }

    IEnumerator getRewards(UserReward reward, User user)
    {
        // Three 0.5 s steps follow. First the ticket sound plays and the reward button jumps to
        // the gold label. Then the gold sound plays, the new total appears and the label pulses to
        // 1.25. Last comes a pause before the user swap.
        yield return new WaitForSeconds(0.5f);
        Singleton<AudioManager>.Instance.playAudio("45_Reward_Ticket", 1, false);
        Tweening.ShortcutExtensions.DOJump(reward2.transform, lblGold.transform.position, 3, 1, 0.5f).OnComplete(delegate {
            reward2.gameObject.SetActive(false);
        });

        yield return new WaitForSeconds(0.5f);

        Singleton<AudioManager>.Instance.playAudio("43_Reward_Gold", 1, false);
        lblGold.label.text = user.currency.getGold().ToString();
        Tweening.ShortcutExtensions.DOScale(lblGold.transform, Vector3.one * 1.25f, 0.25f).SetLoops(2,Tweening.LoopType.Yoyo);

        yield return new WaitForSeconds(0.5f);

        // The user from the task replaces the current one only after the animation, just before
        // the popup closes.
        Singleton<UserManager>.Instance.setCurrentUser(user);

        Singleton<UIManager>.Instance.popupClose();
    }
}
