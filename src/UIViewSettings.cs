/*
 * Routes each settings button to a popup, to the statistics menu or to an in-app purchase restore.
 * It also hides the Account button once the current user has a Facebook id. That check runs on
 * refresh and on each user update while the view is active in the hierarchy.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UIViewSettings : UIView {

  public UIButton btnAccount;

  public override void Start() {
    Singleton<UserManager>.Instance.onUpdateUser        += this.onUpdateUser;
  }

  public override void OnDestroy() {
    // Swallows a NullReferenceException raised while unsubscribing, so teardown can continue.
    try {
      Singleton<UserManager>.Instance.onUpdateUser      -= this.onUpdateUser;
    } catch (System.NullReferenceException) {
    }
  }

  public override void refresh() {
    this.refreshBtns();
  }

  private void onUpdateUser() {
    // Inactive views skip the check; refresh() runs the same check again.
    if (!this.gameObject.activeInHierarchy) { return; } // Already removed?
    this.refreshBtns();
  }

  private void refreshBtns() {
    // Activate or deactivate [Account] button
    if (Singleton<UserManager>.Instance.currentUser != null && Singleton<UserManager>.Instance.currentUser.getFacebookId() != string.Empty) {
      this.btnAccount.gameObject.SetActive(false);
    } else {
      this.btnAccount.gameObject.SetActive(true);
    }
  }

  public void OnClickBtnPrenium() {
    Singleton<UIManager>.Instance.popupShow(UIManager.UIPOPUP.UIPREMIUM);
  }

  public void OnClickBtnAccount() {
    Singleton<UIManager>.Instance.popupShow(UIManager.UIPOPUP.UISETTINGSACCOUNT);
  }

  public void OnClickBtnOptions() {
    Singleton<UIManager>.Instance.popupShow(UIManager.UIPOPUP.UISETTINGSSETTINGS);
  }

  public void OnClickBtnStatistics() {
    Singleton<UIManager>.Instance.goTo(UIManager.UIMENU.UISTATISTICS, UIManager.DIRECTION.RIGHT);
  }

  public void OnClickBtnCredits() {
    Singleton<UIManager>.Instance.popupShow(UIManager.UIPOPUP.UICREDITS);
  }

  public void OnClickBtnIAP() {
    // Asks the in-app purchase manager to restore earlier purchases.
    Singleton<InAppManager>.Instance.restore();
  }

  public void OnClickBtnHelp() {
  }

  public void OnClickBtnSignout() {
    Singleton<UIManager>.Instance.popupShow(UIManager.UIPOPUP.UISIGNOUT);
  }
}
