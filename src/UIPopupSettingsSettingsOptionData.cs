/*
 * Option entry that keeps its display and save callbacks as Action values in the inherited data
 * under fixed keys, and reads them back through DictionaryUtils.
 */
using System;

public class UIPopupSettingsSettingsOptionData : DataObject
{
    public Action getDisplayCallback()
    {
        return getSystemAction("displayCallback");
    }

    public void setDisplayCallback(Action value)
    {
        data.Add("displayCallback", value);
    }

    public Action getSaveCallback()
    {
        return getSystemAction("saveCallback");
    }

    public void setSaveCallback(Action value)
    {
        data.Add("saveCallback", value);
    }

    Action getSystemAction(string key)
    {
        return DictionaryUtils.getSystemAction(data, key);
    }
}
