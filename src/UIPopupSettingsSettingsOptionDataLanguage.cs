/// <summary>
/// Language option entry keeping a DataLanguage under the "text" key of its data and reading it
/// back as that type through DictionaryUtils.
/// </summary>
public class UIPopupSettingsSettingsOptionDataLanguage : UIPopupSettingsSettingsOptionData
{
    public DataLanguage getLanguage()
    {
        return getDataLanguage("text");
    }

    public void setLanguage(DataLanguage value)
    {
        data.Add("text", value);
    }

    DataLanguage getDataLanguage(string key)
    {
        return DictionaryUtils.getGenericObj<DataLanguage>(data, key);
    }
}
