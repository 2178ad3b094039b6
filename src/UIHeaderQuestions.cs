/*
 * Header for the question screen. setScore forwards a value to the score widget in its default
 * state, and the two coroutines play a short floating label for gold or jokers consumed.
 */
using UnityEngine;

using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

using Tweening = DG.Tweening;

public class UIHeaderQuestions : UITemplate
{
    public GameObject prefabLblJoker;
    public GameObject prefabLblGold;
    public GameObject cards;

    public UIScore score;
    public Text txtDeck;

    public void setScore(int value)
    {
        score.setScore(value,UIScore.STATE.DEFAULT);       
    }

    public override void refresh(UIManager.UIMENU idTo, UIManager.UIMENU idFrom)
    {
        base.refresh(idTo, idFrom);
        refresh();
    }

    public void refresh()
    {

    }

    /// <summary>
    /// Must be started as a coroutine. The label spawned from the prefab starts at local (-50, 0,
    /// 0) and shows qt. It moves its local Y to -40 over 0.25 s and is destroyed once the matching
    /// 0.25 s wait ends.
    /// </summary>
    public IEnumerator consumeGold(int qt)
    {
        GameObject go = Instantiate(prefabLblGold);
        go.transform.localScale = Vector3.one;
        go.transform.localPosition = new Vector3(-50, 0, 0);

        Text txt = go.GetComponentInChildren<Text>();
        txt.text = qt.ToString();

        Tweening.ShortcutExtensions.DOLocalMoveY(go.transform, -40, 0.25f);

        yield return new WaitForSeconds(0.25f);

        Destroy(go);
    }

    /// <summary>
    /// Same position, motion and timing as consumeGold, using the joker label prefab.
    /// </summary>
    public IEnumerator consumeJoker(int qt)
    {
        GameObject go = Instantiate(prefabLblJoker);
        go.transform.localScale = Vector3.one;
        go.transform.localPosition = new Vector3(-50, 0, 0);

        Text txt = go.GetComponentInChildren<Text>();
        txt.text = qt.ToString();

        Tweening.ShortcutExtensions.DOLocalMoveY(go.transform, -40, 0.25f);

        yield return new WaitForSeconds(0.25f);

        Destroy(go);
    }
}
