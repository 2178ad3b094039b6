/*
 * Header template for the categories menu that adds nothing to UITemplate.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UIHeaderCategories : UITemplate {
}
