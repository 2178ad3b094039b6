/*
 * Trophy detail popup filled from linkedAchievement on refresh, so that field must be set before
 * the popup is shown. The sprite comes from the trophies controller by achievement class; title,
 * progress and description come from the achievement.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIPopupTrophyView : UIPopup
{
    public UserAchievement linkedAchievement;
    public GameObject particle;
    public Image imgTrophy;
    public Text txtTitle;
    public Text txtProgression;
    public Text txtDescription;

    public override void refresh()
    {
        base.refresh();

        UIControllerTrophies trophiesController = Singleton<UIManager>.Instance.getController(UIManager.UIMENU.UITROPHIES) as UIControllerTrophies;
        imgTrophy.sprite = trophiesController.getTrophyByName(linkedAchievement.getClass());

        // Finished trophies show in full colour with particles and no progress text; the others
        // are greyed to half brightness and show progress.
        if (linkedAchievement.isFinish() == true)
        {
            txtProgression.gameObject.SetActive(false);
            imgTrophy.color = Color.white;

            particle.SetActive(true);
        }
        else
        {
            txtProgression.gameObject.SetActive(true);
            imgTrophy.color = new Color(0.5f, 0.5f, 0.5f, 1);

            particle.SetActive(false);
        }

        txtTitle.text = linkedAchievement.getName();
        // For example, value 3 with goal 10 gives "3 / 10".
        txtProgression.text = linkedAchievement.getValue().ToString() + " / " + linkedAchievement.getGoal().ToString();
        txtDescription.text = linkedAchievement.getDescription();
    }
}
