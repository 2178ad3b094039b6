/*
 * Popup granting gold for a rewarded video. refresh resets the widgets and begin slides them in.
 * The OK button starts the video reward task, and its success runs getRewards, which flies the
 * reward into the gold label, shows the new total and returns home.
 */
using DG.Tweening;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

using Tweening = DG.Tweening;


public class UIPopupAdsVideoReward : UIPopup
{
    public UILabelGold lblGold;
    public UIButtonText btnGetReward;
    public Text txtRewards;
    public GameObject reward1Container;
    public UIButtonText reward1;
    public Text txtReward1;

    public override void refresh()
    {
        // The text and reward container are hidden here so begin can reveal them one at a time.
        txtRewards.gameObject.SetActive(false);
        reward1Container.SetActive(false);
        reward1.gameObject.SetActive(true);

        //the left button in 0 position
        reward1.transform.localPosition = Vector3.zero;

        btnGetReward.setActive(true);

        // The amount shown comes from app settings, not from the task result.
        reward1.label.text = Singleton<SettingsManager>.Instance.appSettings.getAdsVideoRewardGold().ToString();
    }

    public override IEnumerator begin()
    {
        btnGetReward.setActive(true);

        // Timeline: the text appears at 0.33 s and slides from y -1136 to -75, then the container
        // appears at 0.66 s and slides to -140, each over 0.5 s with OutExpo easing.
        yield return new WaitForSeconds(0.33f);
        txtRewards.gameObject.SetActive(true);
        txtRewards.transform.localPosition = new Vector3(txtRewards.transform.localPosition.x, -1136.0f, 0.0f);
        Tweening.DOTween.To(() => txtRewards.transform.localPosition, x => txtRewards.transform.localPosition = x, new Vector3(txtRewards.transform.localPosition.x, -75.0f, 0.0f), 0.5f).SetEase(Tweening.Ease.OutExpo);

        yield return new WaitForSeconds(0.33f);
        reward1Container.gameObject.SetActive(true);
        reward1Container.transform.localPosition = new Vector3(reward1Container.transform.localPosition.x, -1136.0f, 0.0f);
        Tweening.DOTween.To(() => reward1Container.transform.localPosition, x => reward1Container.transform.localPosition = x, new Vector3(reward1Container.transform.localPosition.x, -140.0f, 0.0f), 0.5f).SetEase(Tweening.Ease.OutExpo);
    }

    public override IEnumerator end()
    {
        yield return 0;
    }

    public override void OnClickBtnOK()
    {
        // The button is turned off before the request is made, and nothing in this class turns it
        // back on except refresh and begin.
        btnGetReward.setActive(false);

        TaskAccountAdsVideoReward task = Singleton<UserAdsManager>.Instance.videoReward();
        // Only success is handled here; the user carried by the task's request supplies the new
        // gold total shown later.
        task.onTaskSucceeded += delegate (Task obj) {
            StartCoroutine(getRewards(task.request.user));            
        };
    }



    IEnumerator getRewards(User user)
    {
        btnGetReward.setActive(false);


        // The reward button makes one jump of power 3 to the gold label's world position over 0.5
        // s and is hidden when it lands, matching the 0.5 s wait that follows.
        Tweening.ShortcutExtensions.DOJump(reward1.transform, lblGold.transform.position, 3, 1, 0.5f).OnComplete(delegate {
            reward1.gameObject.SetActive(false);
        });

        yield return new WaitForSeconds(0.5f);

        lblGold.label.text = user.currency.getGold().ToString();
        // Scaling to 1.25 with two yo-yo loops grows the label and shrinks it back, 0.25 s each
        // way, before the last 0.5 s wait and the return home.
        Tweening.ShortcutExtensions.DOScale(lblGold.transform, Vector3.one * 1.25f, 0.25f).SetLoops(2, Tweening.LoopType.Yoyo);

        yield return new WaitForSeconds(0.5f);
        Singleton<UIManager>.Instance.goToHome();
    }
}
