/// <summary>
/// Popup that relies entirely on the base UIPopup behaviour.
/// </summary>
public class UIPopupTutorial : UIPopup
{

}
