using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// Shows a server (or local) error: title, message and the one or two buttons of the behaviour that
/// answers the error's name; the unnamed behaviour answers every other name.
/// </summary>
public class CanvasServerInfo : MonoBehaviour
{
	public Text title;
	public Text message;
	public UIButtonText btn1;
	public UIButtonText btn2;
	public CanvasGroup canvasGroup;

	private ServerInfoBehaviour behaviour;
	private Tweener tween;

	/// Starts hidden unless an error came in before the first frame.
	void Start()
	{
		if (behaviour == null)
		{
			hide(false);
		}
	}

	/// <summary>
	/// When the task fails, its error is shown. A null task (nothing was sent) is ignored.
	/// </summary>
	public void setTaskEvent(Task task, List<ServerInfoBehaviour> behaviours)
	{
		if (task == null)
		{
			return;
		}
		foreach (ServerInfoBehaviour b in behaviours)
		{
			b.task = task;
		}
		task.onTaskFailed += (Task sender, Error error) => showError(error, behaviours);
	}

	public void showError(Error error, List<ServerInfoBehaviour> behaviours)
	{
		behaviour = behaviours.Find(b => b.name == error.name);
		if (behaviour == null)
		{
			behaviour = behaviours.Find(b => string.IsNullOrEmpty(b.name));
		}
		if (tween != null)
		{
			tween.Kill();
		}
		gameObject.SetActive(true);
		canvasGroup.alpha = 1;
		title.text = error.title;
		message.text = error.message;
		btn1.label.text = behaviour.txtBtn1;
		btn2.gameObject.SetActive(behaviour.txtBtn2 != null);
		btn2.label.text = behaviour.txtBtn2;
	}

	/// Animated: fades out first.
	public void hide(bool animated)
	{
		if (tween != null)
		{
			tween.Kill();
		}
		if (animated)
		{
			tween = DOTween.To(() => canvasGroup.alpha, x => canvasGroup.alpha = x, 0, 0.2f).OnComplete(() => gameObject.SetActive(false));
		}
		else
		{
			gameObject.SetActive(false);
		}
	}

	public void OnClickBtn1()
	{
		ServerInfoBehaviour clicked = behaviour;
		hide(true);
		if (clicked.callbackBtn1 != null)
		{
			clicked.callbackBtn1();
		}
	}

	public void OnClickBtn2()
	{
		ServerInfoBehaviour clicked = behaviour;
		hide(true);
		if (clicked.callbackBtn2 != null)
		{
			clicked.callbackBtn2();
		}
	}
}
