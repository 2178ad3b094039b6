/*
 * Statistics screen controller that adds nothing beyond UIController.
 */
using UnityEngine;
using UnityEngine.UI;
using AssemblyCSharp;

public class UIControllerStatistics : UIController {
    public UIControllerStatistics() { }
}
