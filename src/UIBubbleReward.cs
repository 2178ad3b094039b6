/*
 * Reward variant of the bubble, with one icon button per reward kind. display shows only the icon
 * matching the reward, with the value on its label, then passes a localized caption to the
 * inherited string display.
 */
using UnityEngine;

public class UIBubbleReward : UIBubble
{
    // REWARDS
    public UIButtonText rewardGold;
    public UIButtonText rewardTicket;
    public UIButtonText rewardRank;
    public UIButtonText rewardSlice;
    public UIButtonText rewardJoker;

    #region DISPLAY
    public void display(UIButtonReward.REWARD reward, string rewardValue)
    {

        // Stays empty when the reward matches no case; then every icon stays hidden and an empty
        // caption is passed on.
        string txt = string.Empty;

        // hiding all children
        rewardGold.gameObject.SetActive(false);
        rewardTicket.gameObject.SetActive(false);
        rewardRank.gameObject.SetActive(false);
        rewardSlice.gameObject.SetActive(false);
        rewardJoker.gameObject.SetActive(false);

        // displaying the good one and it's text
        switch (reward)
        {
            case UIButtonReward.REWARD.GOLD:
                rewardGold.gameObject.SetActive(true);
                rewardGold.label.text = rewardValue;
                txt = TextManager.GetText("bubble_reward_gold");
                break;

            case UIButtonReward.REWARD.TICKET:
                rewardTicket.gameObject.SetActive(true);
                rewardTicket.label.text = rewardValue;
                txt = TextManager.GetText("bubble_reward_ticket");
                break;

            case UIButtonReward.REWARD.RANK:
                rewardRank.gameObject.SetActive(true);
                rewardRank.label.text = rewardValue;
                txt = TextManager.GetText("bubble_reward_rank");
                break;

            case UIButtonReward.REWARD.SLICE:
                rewardSlice.gameObject.SetActive(true);
                rewardSlice.label.text = rewardValue;
                txt = TextManager.GetText("bubble_reward_slice");
                break;

            case UIButtonReward.REWARD.JOKER:
                rewardJoker.gameObject.SetActive(true);
                rewardJoker.label.text = rewardValue;
                txt = TextManager.GetText("bubble_reward_joker");
                break;

        }

        // Resolves to the inherited display(string, float) overload, not to this method. For
        // example, GOLD with "250" shows only the gold icon labelled 250 and passes the
        // bubble_reward_gold text with -1.
        display(txt, -1f);

    }
    #endregion
}
