/*
 * Base for one game-list row: it holds the button, the title and state labels, the turn and
 * waiting sprite pairs and a colour for subclasses, while refresh and OnClickBtn do nothing here.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using ZenveVik.Utils;

public class UIGameListSlot : MonoBehaviour
{
    public UIButton button;

    public Text txtTitle;
    public Text txtState;

    public Sprite sprWaitingNormal;
    public Sprite sprWaitingPressed;

    public Sprite sprTurnNormal;
    public Sprite sprTurnPressed;

    public Color colWaiting;

    public UIViewGameList getViewGameList()
    {
        return Singleton<UIManager>.Instance.getView(UIManager.UIMENU.UIGAMELIST) as UIViewGameList;
    }

    public virtual void refresh()
    {
    }

    public virtual void OnClickBtn()
    {
    }
}
