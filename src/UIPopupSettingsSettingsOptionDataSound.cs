/// <summary>
/// Sound option entry holding a text key for display under "text" and an on/off flag under
/// "soundEnable" in its data.
/// </summary>
public class UIPopupSettingsSettingsOptionDataSound : UIPopupSettingsSettingsOptionData
{
    public string getText()
    {
        return getString("text");
    }

    public void setText(string value)
    {
        data.Add("text", value);
    }

    public bool isSoundEnable()
    {
        return getBool("soundEnable");
    }

    public void setSoundEnable(bool value)
    {
        data.Add("soundEnable", value);
    }
}
