/// <summary>
/// Plain container for store product details, all of them strings that stay null until set.
/// ToString prints them after the runtime type name, but it leaves out formattedPrice.
/// </summary>
public class InAppProduct
{
	public string productId;
	public string title;
	public string price;
	public string formattedPrice;
	public string description;
	public string currencyCode;

	public InAppProduct ()
	{
	}
	
	public override string ToString ()
	{
		return this.GetType ().ToString () + " productId:" + this.productId + " title:" + this.title + " price:" + this.price + " description:" + this.description + " currencyCode:" + this.currencyCode;
	}
}
