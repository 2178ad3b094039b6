/*
 * Popup showing the camembert and its gold reward. refresh resets the camembert, fills the reward
 * label from app settings and parks the header at anchored y 90. begin refreshes the camembert,
 * drops the header to 0 in 0.1 s and then waits one second. end raises the header back to 90 in
 * 0.1 s.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

using Tweening = DG.Tweening;
public class UIPopupCheeseView : UIPopup {

    public GameObject header;
    public UICamembert camembert;
    public UILabelGold lblGold;
    public UIButtonText reward2;


    public override void refresh()
    {
        camembert.reset();

        Debug.Log(Singleton<SettingsManager>.Instance.appSettings);
        reward2.label.text = Singleton<SettingsManager>.Instance.appSettings.getCambertUseGoldReward().ToString();
        RectTransform rt = header.GetComponent<RectTransform>();
        rt.anchoredPosition = new Vector2(0.0f, 90.0f);
    }

    public override IEnumerator begin()
    {
        camembert.refresh();
        RectTransform rtr = header.GetComponent<RectTransform>();
        Tweening.DOTween.To(() => rtr.anchoredPosition, x => rtr.anchoredPosition = x, new Vector2(0.0f, 0.0f), 0.1f);
        yield return new WaitForSeconds(1.0f);
        yield return 0;
    }

    public override IEnumerator end()
    {
        RectTransform rtr = header.GetComponent<RectTransform>();
        Tweening.DOTween.To(() => rtr.anchoredPosition, x => rtr.anchoredPosition = x, new Vector2(0.0f, 90.0f), 0.1f);
        yield return 0;
    }
}
