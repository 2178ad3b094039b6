/*
 * Base in-app purchase backend whose operations are no-ops or return false. Protected helpers
 * raise the init, product-request, purchase-success, purchase-failure and restore events, so
 * subclasses report results only through them. requestProduct keeps a reference to the caller's
 * list rather than a copy.
 */
using System.Collections.Generic;
using System;

public class InAppEngine
{
	/// <summary>
	/// Starts as an empty list so subclasses can read it before any request, and requestProduct
	/// then replaces it.
	/// </summary>
	protected List<InAppObject> requestedObjects = new List<InAppObject>();

	public event Action<bool,string> onInitCompleted;
	public event Action onResquestProductCompleted;
	public event Action<InAppObject> onInAppRestored;
	public event Action<InAppObject> onInAppPurchaseCompleted;
	public event Action<InAppObject> onInAppPurchaseFailed;

	public virtual void init ()
	{

	}

	/// <summary>
	/// error defaults to an empty string, so a successful init passes "" to listeners, not null.
	/// </summary>
	protected void initCompleted(bool success, string error = "")
	{
		if (onInitCompleted != null)
			onInitCompleted(success, error);
	}

	public virtual void requestProduct(List<InAppObject> inAppObjects)
	{
		this.requestedObjects = inAppObjects;
	}

	protected void requestProductCompleted()
	{
		if (onResquestProductCompleted != null)
			onResquestProductCompleted();
	}

	public virtual void purchaseConsumableProduct(InAppObject inAppObject)
	{
		
	}

	public virtual void purchaseNonConsumableProduct(InAppObject inAppObject)
	{

	}

	protected void inAppPurchaseCompleted(InAppObject inApp)
	{
		if (onInAppPurchaseCompleted != null)
			onInAppPurchaseCompleted(inApp);
	}

	protected void inAppPurchaseFailed(InAppObject inApp)
	{
		if (onInAppPurchaseFailed != null)
			onInAppPurchaseFailed(inApp);
	}

	/// <summary>
	/// The base reports restore as unsupported, and InAppEngineDefault overrides this to return
	/// true.
	/// </summary>
	public virtual bool canRestoreInApps()
	{
		return false;
	}

	public virtual bool hasInAppToRestore()
	{
		return false;
	}

	public virtual void restoreInApps()
	{
		
	}

	protected void inAppRestored(InAppObject inApp)
	{
		if (onInAppRestored != null)
			onInAppRestored(inApp);
	}


}
