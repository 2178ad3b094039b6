/*
 * Shows this object's direct children while a user is loaded and hides them otherwise. Each user
 * update shows them, and each auth logout hides them.
 */
using UnityEngine;

public class UICurrencies : MonoBehaviour {
  void Start() {
    // Hide coins / medals display by default
    this.ShowChilds(false);
    // Add callback to detect game lauch
    Singleton<UserManager>.Instance.onUpdateUser += this.OnLogin;
    Singleton<AuthManager>.Instance.onAuthLogout += this.OnLogout;
  }

  void OnDestroy() {
    // Remove callbacks
    Singleton<UserManager>.Instance.onUpdateUser -= this.OnLogin;
    Singleton<AuthManager>.Instance.onAuthLogout -= this.OnLogout;
  }

  void OnLogin() {
    this.ShowChilds(true);
  }

  void OnLogout() {
    this.ShowChilds(false);
  }

  void ShowChilds(bool state) {
    // Only direct children are toggled, so grandchildren keep their own active flags and simply
    // vanish with their parent.
    for(int i = 0, iL = this.transform.childCount; i < iL; i++) {
      this.transform.GetChild(i).gameObject.SetActive(state);
    }
  }
}
