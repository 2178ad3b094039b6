/*
 * Keeps a fill bar and a medal label in step with the current user's voucher progress. Start
 * subscribes to the user manager's update event and OnDestroy unsubscribes; each event redraws
 * both unless update is false.
 */
using UnityEngine;
using ZenveVik.Utils;
using UnityEngine.UI;
public class UIGameListProgressBar : MonoBehaviour {
    #region Public Values
    public Image Fill;
    public Text MedalCount;

    [HideInInspector]
    public bool update = true;
    #endregion

    #region Private Values
    private float highestRewardLevel = 25;
    #endregion

    public void Start()
    {
        Singleton<UserManager>.Instance.onUpdateUser += new System.Action(onUpdateUser);
    }

    private void OnDestroy()
    {
        try
        {
            Singleton<UserManager>.Instance.onUpdateUser -= new System.Action(onUpdateUser);
        }
        catch (System.NullReferenceException)
        {
            //Exception because the singleton was already destroyed. Ignore it.
        }
    }

    private void onUpdateUser()
    {
        if (!update)
            return;

        // The fill is progress over 25, so a progress of 10 gives 0.4; fillAmount is clamped to
        // 0..1, so 25 or more shows a full bar.
        Fill.fillAmount = Singleton<UserManager>.Instance.currentUser.voucher.getProgress() / highestRewardLevel;
        MedalCount.text = Singleton<UserManager>.Instance.currentUser.voucher.getProgress().ToString();
    }
}
