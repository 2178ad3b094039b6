/// <summary>
/// Sound picker with two fixed entries, on then off, whose save callbacks turn AudioManager on or
/// off; the starting entry is the one matching AudioManager.isActive, and the button shows the
/// translated text key of the current entry.
/// </summary>
public class UIPopupSettingsSettingsOptionSounds : UIPopupSettingsSettingsOption<UIPopupSettingsSettingsOptionDataSound>
{
    protected override void setDefaultValues()
    {
        base.setDefaultValues();

        UIPopupSettingsSettingsOptionDataSound dataEnable = new UIPopupSettingsSettingsOptionDataSound();
        // A translation key, resolved through TextManager in displayData.
        dataEnable.setText("menu_sub_settings_sound_on");
        dataEnable.setSoundEnable(true);
        dataEnable.setSaveCallback(delegate ()
        {
            Singleton<AudioManager>.Instance.setActive(true);
        });
        data.Add(dataEnable);

        UIPopupSettingsSettingsOptionDataSound dataDisable = new UIPopupSettingsSettingsOptionDataSound();
        dataDisable.setText("menu_sub_settings_sound_off");
        dataDisable.setSoundEnable(false);
        dataDisable.setSaveCallback(delegate ()
        {
            Singleton<AudioManager>.Instance.setActive(false);
        });
        data.Add(dataDisable);
    }

    public override void selectDefaultValue()
    {
        base.selectDefaultValue();

        // Index 0, sound on, is the fallback, but with entries true and false one of them always
        // matches the boolean from isActive.
        setDefaultIndex(0);

        for (int i = 0; i < data.Count; i++)
        {
            UIPopupSettingsSettingsOptionDataSound option = data[i];
            if (option.isSoundEnable() == Singleton<AudioManager>.Instance.isActive())
            {
                setDefaultIndex(i);
                break;
            }
        }
    }

    public override void displayData()
    {
        this.txtBtn.text = TextManager.GetText(getData().getText());
    }
}
