/*
 * Opponent score bubble: after the base display, label shows the current game's score at the
 * opponent's index, formatted through the localized header_generic_score_pts template.
 */
using UnityEngine;
using UnityEngine.UI;
using ZenveVik.Utils;

public class UIBubbleScoreOpponent : UIBubble
{
    public Text label;

    public override void display(string text, float duration_)
    {
        base.display(text, duration_);

        Game game = Singleton<GameManager>.Instance.currentGame;
        label.text = StringUtils.Format(TextManager.GetText("header_generic_score_pts"), game.getScore(game.opponentIndex()).ToString());
    }

    public override void close()
    {
        base.close();
    }


}
