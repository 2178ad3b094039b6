using UnityEngine;

/// <summary>
/// The popup canvas: the opening box and the popups. It is on while a popup shows and turned off
/// once the popup has faded out.
/// </summary>
public class CanvasPopup : Singleton<CanvasPopup>
{
	public UIBox box;
	public UIPopups popups;

	/// Before a popup shows: the canvas is on and holds no other popup.
	public void reset()
	{
		gameObject.SetActive(true);
		popups.hideAll();
	}

	public void hide()
	{
		gameObject.SetActive(false);
	}
}
