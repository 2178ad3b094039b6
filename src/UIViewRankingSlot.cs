/*
 * Fills one leaderboard row with rank, nickname and score, and highlights the current user's row
 * with a colour pulse.
 */
using UnityEngine;
using UnityEngine.UI;
using ZenveVik.Utils;
using DG.Tweening;

public class UIViewRankingSlot : MonoBehaviour
{
	private LeaderboardRanking linkedRanking;

	public Text txtRank;
	public Text txtNickname;
	public Text txtScore;

	public void refresh(LeaderboardRanking ranking, UIControllerRanking.STATE state)
    {
		linkedRanking = ranking;
		txtRank.text = "#" + linkedRanking.getRanking().ToString();
		txtNickname.text = linkedRanking.user.getNickname ();
		txtScore.text = StringUtils.Format (TextManager.GetText ("header_generic_score_pts"), linkedRanking.getScore().ToString());
        
        // The Image on the slot itself serves as the background, and the user ids decide whether
        // this row belongs to the current user.
        Image BG = this.gameObject.GetComponent<Image>();
        if (UserManager.Instance.currentUser.getId() == ranking.user.getId())
        {
            // The highlight tween loops forever until DOKill stops it. That happens when the slot
            // is shown again.
            BG.DOKill(false);
            // Fades to the tint and back over 1 s per step, repeating without end.
            BG.DOColor(new Color(0.52f, 0.57f, 0.5f, 1f), 1f).SetLoops(-1, LoopType.Yoyo);
        }
        else
        {
            // Other rows drop any running highlight and return to plain white, since a slot can be
            // refreshed with a different user.
            BG.DOKill(false);
            BG.color = Color.white;
        }
    }
}
