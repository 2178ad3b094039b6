/*
 * Store backend without a real store. A product request completes as soon as the list is stored,
 * and a purchase succeeds inside the Unity editor and fails everywhere else. It reports restore as
 * supported, but restoreInApps raises no event.
 */
using UnityEngine;
using System.Collections.Generic;

public class InAppEngineDefault : InAppEngine
{
	
	public override void requestProduct (System.Collections.Generic.List<InAppObject> inAppObjects)
	{
		base.requestProduct (inAppObjects);
		
		requestProductCompleted();
	}
	
	public override void purchaseConsumableProduct (InAppObject inAppObject)
	{
		// Both outcomes are raised synchronously, before purchaseConsumableProduct returns, so
		// listeners must already be attached when it is called.
		if(Application.isEditor)
		{
			inAppPurchaseCompleted(inAppObject);
		}
		else
		{
			inAppPurchaseFailed(inAppObject);
		}
	}
	
	public override void purchaseNonConsumableProduct (InAppObject inAppObject)
	{
		if(Application.isEditor)
		{
			inAppPurchaseCompleted(inAppObject);
		}
		else
		{
			inAppPurchaseFailed(inAppObject);
		}
	}
	
	public override bool canRestoreInApps ()
	{
		return true;
	}
	
	public override void restoreInApps ()
	{
	}
}
