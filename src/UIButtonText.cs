using UnityEngine.UI;

/// <summary>
/// Button with a text label.
/// </summary>
public class UIButtonText : UIButton
{
	public Text label;
}
