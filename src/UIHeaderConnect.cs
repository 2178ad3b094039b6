/*
 * Header that turns off the main screen's scroll rect after the base refresh.
 */
using UnityEngine;

public class UIHeaderConnect : UITemplate {
  public override void refresh(UIManager.UIMENU idTo, UIManager.UIMENU idFrom) {
    base.refresh(idTo, idFrom);

    Singleton<CanvasMainscreen>.Instance.turnOffScrollRect();
  }
}
