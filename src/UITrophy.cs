/*
 * Trophy button that opens the trophy view popup through UIManager when clicked.
 */
using UnityEngine;

public class UITrophy : MonoBehaviour
{

    public void OnClickBtnTrophy()
    {
        Singleton<UIManager>.Instance.popupShow(UIManager.UIPOPUP.UITROPHYVIEW);
    }
}
