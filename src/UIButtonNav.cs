/*
 * Navigation arrow button; each click handler only forwards to UIManager's matching left or right
 * main-menu dispatch.
 */
using UnityEngine;

public class UIButtonNav : UIButton
{

    public void OnClickNavLeft()
    {
        Singleton<UIManager>.Instance.dispatchMenuNavLeft();
    }

    public void OnClickNavRight()
    {
        Singleton<UIManager>.Instance.dispatchMenuNavRight();
    }

}
