/*
 * Generic cycling picker over a list of option entries. Subclasses fill the list in
 * setDefaultValues and pick the starting entry in selectDefaultValue. Previous and next buttons
 * step through the list with wraparound, and save runs the chosen entry's save callback only when
 * it differs from the starting one.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIPopupSettingsSettingsOption<T> : MonoBehaviour
    where T : UIPopupSettingsSettingsOptionData
{
    public Text txtBtn;

    protected List<T> data = new List<T>();

    /// <summary>
    /// Stays -1 until setDefaultIndex runs; getData needs currentIndex in range, so data must not
    /// be empty.
    /// </summary>
    protected int defaultIndex = -1;
    protected int currentIndex;

    public void init()
    {
        setDefaultValues();
    }

    protected virtual void setDefaultValues()
    {
    }

    public virtual void selectDefaultValue()
    {
    }

    protected void setDefaultIndex(int index)
    {
        this.defaultIndex = index;
        this.currentIndex = index;
    }

    void changeIndex(int by)
    {
        this.currentIndex += by;
        if (this.currentIndex < 0)
        {
            // Wraps around: with 2 entries, stepping -1 from 0 gives 2 + -1 = 1.
            this.currentIndex = this.data.Count + this.currentIndex;
        }

        if (this.currentIndex >= this.data.Count)
        {
            this.currentIndex -= this.data.Count;
        }

        this.displayData();
        this.getData().getDisplayCallback()();
    }

    public virtual void displayData()
    {
    }

    public virtual bool save()
    {
        // Returns false and does nothing when the user ended on the starting choice.
        if (this.defaultIndex == this.currentIndex)
        {
            return false;
        }

        this.getData().getSaveCallback()();
        return true;
    }

    public T getData()
    {
        return data[currentIndex];
    }

    public void onClickBtnPrev()
    {
        this.changeIndex(-1);
    }

    public void onClickBtnNext()
    {
        this.changeIndex(1);
    }
}
