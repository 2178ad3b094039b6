using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Base button widget. setActive only changes whether the button takes input; callers hide it
/// with gameObject.SetActive.
/// </summary>
public class UIButton : MonoBehaviour
{
	public Button button;

	/// <summary>
	/// Handlers run on each click; views add theirs with +=.
	/// </summary>
	public Action callback;

	public void setActive(bool value)
	{
		button.interactable = value;
	}

	public void active()
	{
		setActive(true);
	}

	public void deactive()
	{
		setActive(false);
	}

	/// <summary>
	/// The button's click handler.
	/// </summary>
	public void OnClick()
	{
		if (callback != null)
			callback();
	}
}
