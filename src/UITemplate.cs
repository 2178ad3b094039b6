/*
 * Base for headers and sub-headers, each of which can serve the several menus listed in ids.
 * refresh turns the template on, reset turns it off, and begin is an empty coroutine hook.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

/// Mother class for Headers and SubHeaders
public class UITemplate : UINode
{
    /** Templates can be used by multiple views */
    public List<UIManager.UIMENU> ids = new List<UIManager.UIMENU>() ;

    public virtual void Start()
    {

    }

    /** Called after a view has been requested and before its 'begin' call */
    public virtual void refresh(UIManager.UIMENU idTo, UIManager.UIMENU idFrom)
    {
        this.gameObject.SetActive(true);
    }

    public virtual IEnumerator begin()
    {
        yield return 0;
    }

    /// <summary>
    /// The id argument is not used here.
    /// </summary>
    public virtual void reset(UIManager.UIMENU id)
    {
        this.gameObject.SetActive(false);
    }
}
