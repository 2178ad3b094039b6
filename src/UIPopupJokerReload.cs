/// <summary>
/// A popup with nothing to fill in or animate; begin just yields one frame.
/// </summary>
public class UIPopupJokerReload : UIPopup
{
    public override void refresh()
    {
    }

    public override System.Collections.IEnumerator begin()
    {
        yield return 0;
    }
}
