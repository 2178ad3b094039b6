/// <summary>
/// Sub-header for the customize screen. Its gift and shop buttons go to the gift machine and shop
/// menus, sliding in from the right, and its refresh only defers to the base template.
/// </summary>
public class UISubHeaderCustomize : UITemplate
{
    public UIButton btnShop;
    public UIButton btnGift;
    public UIButton btnGender;

    public UnityEngine.Sprite sprBtnGenderMale;
    public UnityEngine.Sprite sprBtnGenderFemale;
    public bool isABoy = true;

    public override void refresh(UIManager.UIMENU idTo, UIManager.UIMENU idFrom)
    {
        base.refresh(idTo, idFrom);
    }

    public void OnClickBtnGift()
    {
        Singleton<UIManager>.Instance.goTo(UIManager.UIMENU.UIGIFTMACHINE, UIManager.DIRECTION.RIGHT);
    }

    public void OnClickBtnShop()
    {
        Singleton<UIManager>.Instance.goTo(UIManager.UIMENU.UISHOP, UIManager.DIRECTION.RIGHT);
    }
}
