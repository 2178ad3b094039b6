/*
 * Shows a leaderboard of fixed slots for the controller's state, GLOBAL or WEEKLY, and switches
 * state through the two tab buttons. refresh hides every slot and the dot and sets up the tabs,
 * and startDisplayRanking then refills the slots by index from the controller's rankings.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIViewRanking : UIView
{
	public UIButtonText btnWorld;
	public UIButtonText btnLocal;
	public GameObject dot;
    public List<UIViewRankingSlot> slotsRank = new List<UIViewRankingSlot>();

    public UIControllerRanking getController()
	{
		return base.getController() as UIControllerRanking;
	}

	public override void refresh()
	{
		base.refresh ();

        foreach (UIViewRankingSlot slot in slotsRank)
        {
            slot.gameObject.SetActive(false);
        }

		dot.gameObject.SetActive (false);

        // The tab for the current state is made inactive and its label lowered 5 units; the other
        // tab is active with its label at rest.
        if (getController().currentState == UIControllerRanking.STATE.GLOBAL)
		{
			btnLocal.setActive (true);
			btnLocal.label.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
			btnWorld.setActive (false);
			btnWorld.label.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -5);
		}
		else
		{
			btnWorld.setActive (true);
			btnWorld.label.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
			btnLocal.setActive (false);
			btnLocal.label.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -5);
		}
	}

	public void startDisplayRanking()
	{
		refresh();

        for (int i = 0; i < slotsRank.Count; i++)
        {
            UIViewRankingSlot itemSlot = slotsRank[i];
            // Slots with no matching ranking, or whose ranking is 0, stay hidden; a 0 ranking in
            // the fourth entry shows the dot instead.
            if(getController().rankings.Count > i)
            {
                if (getController().rankings[i].getRanking() != 0)
                {
                    itemSlot.gameObject.SetActive(true);
                    itemSlot.refresh(getController().rankings[i], getController().currentState);
                }
                else if (i == 3)
                {
                    dot.gameObject.SetActive(true);
                }
            }
        }
	}

	#region Buttons_Event
	public void OnClickBtnWorld()
	{
		getController().changeState (UIControllerRanking.STATE.GLOBAL);
	}

	public void OnClickBtnLocal()
	{
		getController().changeState (UIControllerRanking.STATE.WEEKLY);
	}
	#endregion
}
