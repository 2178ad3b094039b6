using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The main header: one template per view (matched by id or ids, UIGENERIC by default) and the back
/// button, which leads to UIManager.previousContent.
/// </summary>
public class UIHeader : MonoBehaviour
{
	/// Home, the entry screens and the match flow have no way back.
	static readonly List<UIManager.UIMENU> noBack = new List<UIManager.UIMENU>()
	{
		UIManager.UIMENU.UIGAMELIST,
		UIManager.UIMENU.UICONNECTSCREEN,
		UIManager.UIMENU.UICONNECTPSEUDO,
		UIManager.UIMENU.UIVERSUS,
		UIManager.UIMENU.UICATEGORIES,
		UIManager.UIMENU.UIQUESTIONS
	};

	public UIButton btnBack;

	[HideInInspector]
	public bool isBtnBackDisplayed = false;

	public UITemplate getTemplate(UIManager.UIMENU value)
	{
		UITemplate[] templates = GetComponentsInChildren<UITemplate>(true);
		foreach (UITemplate template in templates)
		{
			if (template.id == value || template.ids.Contains(value))
			{
				return template;
			}
		}
		foreach (UITemplate template in templates)
		{
			if (template.id == UIManager.UIMENU.UIGENERIC)
			{
				return template;
			}
		}
		return null;
	}

	/// Shows the back button, enabled, unless the view has no way back.
	public void refresh(UIManager.UIMENU id)
	{
		isBtnBackDisplayed = !noBack.Contains(id);
		btnBack.gameObject.SetActive(isBtnBackDisplayed);
		btnBack.setActive(true);
	}

	public void preload()
	{
		foreach (UITemplate template in GetComponentsInChildren<UITemplate>(true))
		{
			template.gameObject.SetActive(true);
		}
	}

	public void hideAll()
	{
		foreach (UITemplate template in GetComponentsInChildren<UITemplate>(true))
		{
			template.gameObject.SetActive(false);
		}
	}

	public void OnClickBtnBack()
	{
		Singleton<UIManager>.Instance.goTo(Singleton<UIManager>.Instance.previousContent, UIManager.DIRECTION.LEFT);
	}
}
