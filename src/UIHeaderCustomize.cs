/*
 * Header template for the customize menu that adds nothing to UITemplate.
 */
using UnityEngine;

public class UIHeaderCustomize : UITemplate {
}
