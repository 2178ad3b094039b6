/*
 * Shows the voucher screen. When a code exists, the congratulation panel shows its value and code.
 * Otherwise the screen shows progress toward the thresholds 10 and 25, marks the steps reached,
 * and offers a redeem button. refresh also stores the number of reached thresholds in the static
 * CurLevel, which is shared by all instances.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class UIViewRedeem : UIView
{
    /// <summary>
    /// Reset to 0 and recounted on every refresh without a code; while a code is shown it keeps its
    /// last value.
    /// </summary>
    public static int CurLevel = 0;

	public GameObject ContainerCongratulation;
	public GameObject ContainerRedeem;
	public Text PercentText;
	public Text TxtCode;
	public Image ProgressFill;
	public Text MetalsText;
	public Button BtnRedeem;

    public List<GameObject> ActiveStepsList;

    /// <summary>
    /// Thresholds in ascending order. ActiveStepsList needs one entry per threshold, matched by
    /// position.
    /// </summary>
    private List<int> codeLevel = new List<int>() { 10, 25 };
    private float highestRewardLevel = 25;

    public UIControllerRedeem getController()
	{
		return base.getController() as UIControllerRedeem;
	}

	public override void refresh()
    {
        base.refresh ();

		if(UserManager.Instance.currentUser.voucher.getCode() != string.Empty)
        {
			ContainerCongratulation.SetActive (true);
			ContainerRedeem.SetActive (false);

			PercentText.text = UserManager.Instance.currentUser.voucher.getCodeValue() + " %";
			TxtCode.text = UserManager.Instance.currentUser.voucher.getCode();
		}
        else
        {
            ContainerCongratulation.SetActive (false);
			ContainerRedeem.SetActive (true);

			// The fill is progress over 25, so 12 gives 0.48. Progress 12 also reaches only the
			// first step, so CurLevel and groupCount become 1 and the button text uses
			// voucher_discount1.
			ProgressFill.fillAmount = UserManager.Instance.currentUser.voucher.getProgress() / highestRewardLevel;
			MetalsText.text = UserManager.Instance.currentUser.voucher.getProgress().ToString();

            bool hasProgress = UserManager.Instance.currentUser.voucher.getProgress() >= codeLevel[0];
            BtnRedeem.gameObject.SetActive(hasProgress);
            BtnRedeem.interactable = hasProgress;

            int groupCount = 0;
            CurLevel = 0;
            for (int i = 0; i < codeLevel.Count; i++)
            {
                if(UserManager.Instance.currentUser.voucher.getProgress() >= codeLevel[i])
                {
                    ActiveStepsList[i].SetActive(true);
                    groupCount++;
                    CurLevel++;
                }
                else
                {
                    ActiveStepsList[i].SetActive(false);
                }
            }

            foreach (GameObject step in ActiveStepsList)
            {
                // Each step's parent button is clickable only once the first threshold is reached.
                step.transform.parent.GetComponent<Button>().enabled = hasProgress;
            }

            if(groupCount != 0)
            {
                BtnRedeem.GetComponent<UIButtonText>().label.text = TextManager.GetText("voucher_discount" + groupCount).ToUpper();
            }
        }
    }

	#region Buttons_Event
	public void OnClickBtnRedeem()
	{
		UIManager.Instance.popupShow (UIManager.UIPOPUP.UIREDEEMQUESTION);
	}

	public void OnClickVideo()
	{
        // The video opened depends on whether the profile language string contains "de".
        if (UserManager.Instance.currentUser.profile.getLanguage().Contains("de"))
        {
            Application.OpenURL("https://www.youtube.com/watch?v=kAdJm8zHd80");
        }
        else
        {
            Application.OpenURL("https://www.youtube.com/watch?v=nHroEoNuVS0");
        }
    }
    #endregion
}
