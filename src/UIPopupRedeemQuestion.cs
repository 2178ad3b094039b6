/*
 * Redeems a voucher when Get is tapped and reports the result. On success, the popup closes
 * through OK and an analytics event named from the redeem level is sent. If the user's voucher
 * code is then empty, an error is shown instead.
 */
using DG.Tweening;
using Fyber;
using System.Collections;

public class UIPopupRedeemQuestion : UIPopup
{
    public UIButtonText btnGet;

    public override void refresh()
    {
    }

    public override IEnumerator begin()
    {
        yield return 0;
    }

    public void OnClickBtnGet()
    {
        TaskAccountVoucher task = Singleton<UserManager>.Instance.redeemVoucher();

        task.onTaskSucceeded += (Task obj) =>
        {
            OnClickBtnOK();

            int curLevel = UIViewRedeem.CurLevel;
            // For example, level 0 gives code 15 and level 2 gives 25, so the event is
            // RedeemVoucher_25.
            int code = 15 + 5 * curLevel;
            string unityAnalyticsEvent = "RedeemVoucher_" + code;
            Singleton<Analytics>.Instance.GameplayEvent(unityAnalyticsEvent, 1);

            if(Singleton<UserManager>.Instance.currentUser.voucher.getCode() == string.Empty)
            {
                UnityEngine.Debug.Log("NO CODE");
                Singleton<CanvasManager>.Instance.canvasServerInfo.hide(false);
                Singleton<CanvasManager>.Instance.canvasServerInfo.showError(new ErrorNoCode("EMPTY"), new System.Collections.Generic.List<ServerInfoBehaviour> { new ServerInfoBehaviourOk() });
            }
        };

        task.onTaskFailed += (Task sender, Error error) =>
        {
            
        };

        // The task is registered with the server info canvas after its handlers are attached, with
        // a single OK behaviour.
        Singleton<CanvasManager>.Instance.canvasServerInfo.setTaskEvent(task, new System.Collections.Generic.List<ServerInfoBehaviour> { new ServerInfoBehaviourOk() });

    }
}
