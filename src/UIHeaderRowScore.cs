/*
 * Declares a header row type that adds no members of its own to UITemplate.
 */
using UnityEngine;

using UnityEngine.UI;
public class UIHeaderRowScore : UITemplate {
}
