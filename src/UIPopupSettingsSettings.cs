/// <summary>
/// Settings popup combining a language option and a sound option: Start builds their choices once,
/// refresh re-selects each default from current state and redraws it, and Save writes any changed
/// option before closing.
/// </summary>
public class UIPopupSettingsSettings : UIPopup
{
    public UIPopupSettingsSettingsOptionLanguages optionLanguage;
    public UIPopupSettingsSettingsOptionSounds optionSound;

    public override void Start()
    {
        base.Start();
        optionLanguage.init();
        optionSound.init();
    }

    public override void refresh()
    {
        optionLanguage.selectDefaultValue();
        optionSound.selectDefaultValue();
        optionLanguage.displayData();
        optionSound.displayData();
    }

    public void onClickBtnSave()
    {
        optionLanguage.save();
        optionSound.save();

        OnClickBtnOK();
    }
}
