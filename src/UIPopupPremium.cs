/// <summary>
/// Shows the premium product's formatted store price on its button, and when tapped asks the in-app
/// manager to buy that product.
/// </summary>
public class UIPopupPremium : UIPopup
{
    public UIButtonText btnGet;

    public override void refresh()
    {
        btnGet.label.text = InAppConfig.getInApp(InAppConfig.IN_APP_PREMIUM).product.formattedPrice;
    }

    public override System.Collections.IEnumerator begin()
    {
        yield return 0;
    }

    public void OnClickBtnGet()
    {
        Singleton<InAppManager>.Instance.buy(InAppConfig.IN_APP_PREMIUM);
    }

    
}
