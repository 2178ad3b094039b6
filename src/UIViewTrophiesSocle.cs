/*
 * Shows one achievement's trophy sprite, bright when the achievement is finished and dimmed
 * otherwise, and opens the trophy popup for it when clicked.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIViewTrophiesSocle : MonoBehaviour {
  private UserAchievement linkedAchievement;

  public Button button;
  public Image imgTrophy;

  public void refresh(UserAchievement achievement) {
    this.linkedAchievement = achievement;

    UIControllerTrophies controller = Singleton<UIManager>.Instance.getController(UIManager.UIMENU.UITROPHIES) as UIControllerTrophies;

    // Asks the trophies controller for the sprite, using the achievement's class name.
    this.imgTrophy.sprite = controller.getTrophyByName(achievement.getClass());

    if (this.linkedAchievement.isFinish()) {
      this.imgTrophy.color = Color.white;
    } else {
      // An unfinished trophy is drawn grey at 0.5 and 25% opaque.
      this.imgTrophy.color = new Color(0.5f, 0.5f, 0.5f, 0.25f);
    }
  }

  public void OnClickBtnTrophy() {
    UIPopupTrophyView popup = Singleton<UIManager>.Instance.getPopup(UIManager.UIPOPUP.UITROPHYVIEW) as UIPopupTrophyView;
    // The popup receives linkedAchievement before it is shown, so refresh must have run before any
    // click.
    popup.linkedAchievement = this.linkedAchievement;

    Singleton<UIManager>.Instance.popupShow(UIManager.UIPOPUP.UITROPHYVIEW);
  }
}
