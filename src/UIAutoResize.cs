using UnityEngine;

/// <summary>
/// Fits the scroll container's height to its tallest active content, so a view scrolls exactly
/// over what it shows.
/// </summary>
public class UIAutoResize : MonoBehaviour
{
	public void resize()
	{
		RectTransform rtr = GetComponent<RectTransform>();
		float height = 0f;
		foreach (RectTransform child in GetComponentsInChildren<RectTransform>(false))
		{
			if (child != rtr)
				height = Mathf.Max(height, child.rect.height);
		}
		rtr.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, height);
	}
}
