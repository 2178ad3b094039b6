using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A round score. The colour tells the round's result; the _OPP states are the opponent's side.
/// </summary>
public class UIScore : MonoBehaviour
{
	public enum STATE
	{
		DEFAULT,
		GREEN,
		GREEN_OPP,
		ORANGE,
		RED,
		RED_OPP
	}

	public Text label;

	/// <summary>
	/// Label colour per state, in STATE order.
	/// </summary>
	public Color[] colors = new Color[] {
		new Color(1f, 1f, 1f),
		new Color(120f/255f, 200f/255f, 60f/255f),
		new Color(90f/255f, 160f/255f, 40f/255f),
		new Color(1f, 150f/255f, 30f/255f),
		new Color(230f/255f, 60f/255f, 60f/255f),
		new Color(180f/255f, 40f/255f, 40f/255f)
	};

	/// <summary>
	/// A score of -1 clears the label.
	/// </summary>
	public void setScore(int score, UIScore.STATE state)
	{
		label.text = (score < 0) ? string.Empty : score.ToString();
		label.color = colors[(int)state];
	}
}
