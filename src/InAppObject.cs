/*
 * Describes one purchasable item: a shared id, per-store ids, a consumable flag and an
 * InAppProduct whose formattedPrice holds the setDefaultPrice value until it is replaced. The
 * setters return the instance for chaining, purchase and restore are empty virtual hooks, and
 * getPrice reads product.formattedPrice.
 */
using UnityEngine;
using System;

public class InAppObject
{
	public string id;
	public string androidId;
	public bool isConsumable;
	//Faturamento por store
	public string iosId;
	//O preço é carregado da store
	public InAppProduct product = new InAppProduct();
	
	public InAppObject () { }

	#region FLUENT SETTERS
	
	public InAppObject setId (string value)
	{
		this.id = value;
		return this;
	}

	public InAppObject setAndroidId (string value)
	{
		this.androidId = value;
		return this;
	}

	public InAppObject setIosId (string value)
	{
		this.iosId = value;
		return this;
	}
	
	public InAppObject setIsConsumable (bool value)
	{
		this.isConsumable = value;
		return this;
	}

	public InAppObject setDefaultPrice (string value)
	{
		this.product.formattedPrice = value;
		return this;
	}
	
	#endregion
	
	public virtual void purchase(Action<InAppObject> callbackSuccess, Action<InAppObject> callbackFail)
	{
		
	}
	
	public virtual void restore(Action<InAppObject> callbackSuccess, Action<InAppObject> callbackFail)
	{
		
	}
	
	public string getPrice()
	{
		return product.formattedPrice;
	}

	public override string ToString ()
	{
		// GetType gives the runtime type, so a subclass prints its own name.
		return this.GetType ().ToString () + " id:" + this.id + " product:" + this.product.ToString ();
	}
}
