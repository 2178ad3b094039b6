/*
 * Base MonoBehaviour for menu components, holding a UIMENU id that keys every lookup. The helpers
 * fetch the controller and view from the main canvas content, and the header and sub-header
 * templates from their canvas areas, all by this same id. Focus is asked of UIManager.
 */
using UnityEngine;

/// Mother class for all user interface components (Views / Controllers / Templates)
public class UINode : MonoBehaviour
{
    /// The id of the node
    public UIManager.UIMENU id;

    /// Helper method 
    public UIController getController()
    {
        return Singleton<CanvasMainscreen>.Instance.content.getController(this.id);
    }

    /// Helper method
    public UIView getView()
    {
        return Singleton<CanvasMainscreen>.Instance.content.getView(this.id);
    }

    /// Helper method
    public UITemplate getHeader()
    {
        return Singleton<CanvasMainscreen>.Instance.header.getTemplate(this.id);
    }

    /// Helper method
    public UITemplate getSubHeader()
    {
        return Singleton<CanvasMainscreen>.Instance.subHeader.getTemplate(this.id);
    }

    /// Return true if the node is focused (ie: displayed and selected)
    public bool isFocused()
    {
        return Singleton<UIManager>.Instance.isMenuFocused(this.id);
    }
}
