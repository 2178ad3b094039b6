using UnityEngine;

/// <summary>
/// Holds the views and their controllers; each is found by its id among the children, active or not.
/// </summary>
public class UIContent : MonoBehaviour
{
	public UIView getView(UIManager.UIMENU id)
	{
		foreach (UIView view in GetComponentsInChildren<UIView>(true))
		{
			if (view.id == id)
			{
				return view;
			}
		}
		return null;
	}

	public UIController getController(UIManager.UIMENU id)
	{
		foreach (UIController controller in GetComponentsInChildren<UIController>(true))
		{
			if (controller.id == id)
			{
				return controller;
			}
		}
		return null;
	}

	public UIControllerQuestions getQuestions()
	{
		return getController(UIManager.UIMENU.UIQUESTIONS) as UIControllerQuestions;
	}

	public void preload()
	{
		foreach (UIView view in GetComponentsInChildren<UIView>(true))
		{
			view.gameObject.SetActive(true);
		}
	}

	public void hideAll()
	{
		foreach (UIView view in GetComponentsInChildren<UIView>(true))
		{
			view.gameObject.SetActive(false);
		}
	}
}
