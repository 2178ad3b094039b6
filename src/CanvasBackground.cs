using UnityEngine;
using DG.Tweening;

/// <summary>
/// The dimmed layer behind popups.
/// </summary>
public class CanvasBackground : MonoBehaviour
{
	public CanvasGroup canvasGroup;

	private Tweener tween;

	/// Fades in over the given time.
	public void show(float duration)
	{
		if (tween != null)
		{
			tween.Kill();
		}
		gameObject.SetActive(true);
		canvasGroup.alpha = 0;
		tween = DOTween.To(() => canvasGroup.alpha, x => canvasGroup.alpha = x, 1, duration);
	}

	/// Fades out as the popup does, then turns off.
	public void hide()
	{
		if (tween != null)
		{
			tween.Kill();
		}
		tween = DOTween.To(() => canvasGroup.alpha, x => canvasGroup.alpha = x, 0, 0.2f).OnComplete(() => gameObject.SetActive(false));
	}
}
