using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// The cheese: one slice shown for each camembert piece the current user holds.
/// </summary>
public class UICamembert : MonoBehaviour
{
	/// <summary>
	/// Slices in fill order.
	/// </summary>
	public List<GameObject> slices = new List<GameObject>();

	public void reset()
	{
		foreach (GameObject slice in slices)
			slice.SetActive(false);
	}

	/// <summary>
	/// The slices pop in one after the other, 0.1 s apart.
	/// </summary>
	public void refresh()
	{
		int pieces = Singleton<UserManager>.Instance.currentUser.currency.getCamembert();
		for (int i = 0; i < slices.Count && i < pieces; i++)
		{
			slices[i].SetActive(true);
			slices[i].transform.localScale = Vector3.zero;
			slices[i].transform.DOScale(Vector3.one, 0.2f).SetDelay(0.1f * i).SetEase(Ease.OutBack);
		}
	}
}
