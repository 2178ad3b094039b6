/// <summary>
/// Sub-header template with no behaviour beyond UITemplate.
/// </summary>
public class UISubHeaderGeneric : UITemplate
{
}
