using UnityEngine;
using DG.Tweening;

/// <summary>
/// The main screen: the views (content), the header and sub-header above them, the scrolled
/// container and the anti-bounce layer that blocks taps during transitions.
/// </summary>
public class CanvasMainscreen : Singleton<CanvasMainscreen>
{
	public UIContent content;
	public UIHeader header;
	public UISubHeader subHeader;
	public GameObject antiBounce;
	/// The scrolled content; it carries a UIAutoResize.
	public GameObject container;

	/// Turned back on for every view by UIManager.refreshUI; fixed screens turn it off.
	[HideInInspector]
	public bool scrollEnabled = true;

	public void goToHome()
	{
		Singleton<UIManager>.Instance.goToHome();
	}

	public float getWidth()
	{
		return GetComponent<RectTransform>().rect.width;
	}

	public void turnOffScrollRect()
	{
		scrollEnabled = false;
	}

	/// Scrolls back to the top.
	public void ResetPosition()
	{
		container.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
	}

	/// The screen steps back while a popup covers it.
	public void zoomOut()
	{
		transform.DOScale(Vector3.one * 0.9f, 0.33f).SetEase(Ease.OutSine);
	}

	public void zoomRestore()
	{
		transform.DOScale(Vector3.one, 0.2f).SetEase(Ease.OutSine);
	}
}
