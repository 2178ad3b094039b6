/*
 * Language picker with one entry per configured available language. Saving an entry sends its
 * language code to the user profile and loads that language locally. The entry preselected is the
 * one whose code matches the language currently loaded.
 */
using System.Collections.Generic;

public class UIPopupSettingsSettingsOptionLanguages : UIPopupSettingsSettingsOption<UIPopupSettingsSettingsOptionDataLanguage>
{
    protected override void setDefaultValues()
    {
        base.setDefaultValues();
        foreach (DataLanguage dataLanguage in GeneralConfig.AVAILABLE_LANGUAGES)
        {
            UIPopupSettingsSettingsOptionDataLanguage dataOption = new UIPopupSettingsSettingsOptionDataLanguage();
            dataOption.setLanguage(dataLanguage);
            // dataOption is declared inside the loop, so each closure captures its own entry and
            // saves its own language.
            dataOption.setSaveCallback(delegate ()
            {
                Dictionary<string, string> data = new Dictionary<string, string>();
                data.Add("profile/language", dataOption.getLanguage().getLanguageCode());
                // The returned update task is not observed; the language is loaded locally right
                // away.
                Singleton<UserManager>.Instance.update(data);

                Singleton<LanguageManager>.Instance.loadLanguage(dataOption.getLanguage().getLanguageCode());
            });
            data.Add(dataOption);
        }
    }

    public override void selectDefaultValue()
    {
        base.selectDefaultValue();

        // Falls back to the first language when no code matches the current one.
        setDefaultIndex(0);

        for (int i = 0; i < data.Count; i++)
        {
            UIPopupSettingsSettingsOptionDataLanguage option = data[i];
            if (option.getLanguage().getLanguageCode() == Singleton<LanguageManager>.Instance.getCurrentDataLanguage().getLanguageCode())
            {
                setDefaultIndex(i);
                break;
            }
        }
    }

    public override void displayData()
    {
        // The language name is passed through TextManager, so it is shown translated.
        this.txtBtn.text = TextManager.GetText(getData().getLanguage().getLanguageName());
    }
}
