/*
 * Popup with no content of its own; its refresh, begin and end overrides do nothing.
 */
using System.Collections;

public class UIPopupTournamentPay : UIPopup
{
    public override void refresh()
    {

    }

    public override IEnumerator begin()
    {
        yield return 0;
    }

    public override IEnumerator end()
    {
        yield return 0;
    }
}
