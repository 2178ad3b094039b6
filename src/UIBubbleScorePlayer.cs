/*
 * Player score bubble: after the base display, label shows the current user's profile rank,
 * formatted through the localized header_generic_score_pts template.
 */
using UnityEngine;
using UnityEngine.UI;
using ZenveVik.Utils;

public class UIBubbleScorePlayer : UIBubble
{
    public Text label;

    public override void display(string text, float duration_)
    {
        base.display(text, duration_);

        UserProfile profile = Singleton<UserManager>.Instance.currentUser.profile;
        label.text = StringUtils.Format(TextManager.GetText("header_generic_score_pts"), profile.getRank().ToString());
    }

    public override void close()
    {
        base.close();
    }


}
