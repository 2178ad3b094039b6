/*
 * Versus screen controller whose only addition is getView typed as UIViewVersus.
 */
using UnityEngine;
using UnityEngine.UI;
using AssemblyCSharp;

public class UIControllerVersus : UIController {
    public UIControllerVersus() { }

    public UIViewVersus getView() {
        return base.getView() as UIViewVersus;
    }

}
