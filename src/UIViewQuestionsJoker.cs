/*
 * Shows the two jokers, timer and 50/50, each paired with a used marker that is visible exactly
 * when its button is inactive.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIViewQuestionsJoker : MonoBehaviour
{
	public Image icoJokerTimer;
	public UIButton btnJokerTimer;
	public GameObject usedJokerTimer;
	public Image icoJoker5050;
	public UIButton btnJoker5050;
	public GameObject usedJoker5050;

    public Sprite btnPurpleNormal;
    public Sprite btnPurplePressed;
    public Sprite btnYellowNormal;
    public Sprite btnYellowPressed;
    public Sprite btnGreyNormal;

    /// <summary>
    /// Both jokers are turned off first, then refresh re-evaluates them against gold and button
    /// state.
    /// </summary>
    public void reset()
    {
		setActive5050 (false);
		setActiveTimer (false);
        refresh ();
    }

	public void refresh()
    {
        SpriteState spriteState = new SpriteState();
        spriteState.disabledSprite = btnGreyNormal;
        // With no gold, both jokers are turned off; otherwise each keeps whatever its button's
        // interactable flag already says.
        if (UserManager.Instance.currentUser.currency.getGold() == 0)
        {
			setActive5050 (false);
			setActiveTimer (false);
		}
        else
        {
			setActive5050 (btnJoker5050.button.interactable);
			setActiveTimer (btnJokerTimer.button.interactable);
        }
    }

	public void deactiveBtns()
	{
		btnJoker5050.deactive ();
		btnJokerTimer.deactive ();
	}

	public void activeBtns()
	{
		btnJoker5050.active ();
		btnJokerTimer.active ();
	}

	public void setActive5050(bool active)
	{
		btnJoker5050.setActive (active);
		usedJoker5050.SetActive (!active);
	}

	public void setActiveTimer(bool active)
	{
		btnJokerTimer.setActive (active);
		usedJokerTimer.SetActive (!active);
	}
}
