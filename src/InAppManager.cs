using System.Collections.Generic;

/// <summary>
/// Buys and restores the InAppConfig products through the purchase engine and reports each result
/// in an ErrorInApp popup.
/// </summary>
public class InAppManager : Singleton<InAppManager>
{
	public InAppEngine engine;

	public void Start()
	{
		engine = new InAppEngineDefault ();
		engine.onInAppPurchaseCompleted += (InAppObject inApp) => showResult (ErrorInApp.PURCHASE_SUCCEEDED);
		engine.onInAppPurchaseFailed += (InAppObject inApp) => showResult (ErrorInApp.PURCHASE_FAILED);
		engine.onInAppRestored += (InAppObject inApp) => showResult (ErrorInApp.RESTORE_SUCCEEDED);
		engine.init ();
		// Loads the store prices before any popup shows them.
		engine.requestProduct (InAppConfig.inApps);
	}

	public void buy(string id)
	{
		InAppObject inApp = InAppConfig.getInApp (id);
		if (inApp.isConsumable)
			engine.purchaseConsumableProduct (inApp);
		else
			engine.purchaseNonConsumableProduct (inApp);
	}

	public void restore()
	{
		if (engine.canRestoreInApps () && engine.hasInAppToRestore ())
			engine.restoreInApps ();
		else
			showResult (ErrorInApp.RESTORE_FAILED);
	}

	void showResult(string name)
	{
		CanvasManager.Instance.canvasServerInfo.showError (new ErrorInApp (name) , new List<ServerInfoBehaviour> { new ServerInfoBehaviourOk () });
	}
}
