/*
 * Uses the base UIController behaviour with nothing added.
 */
using UnityEngine;
using UnityEngine.UI;
using GameConfig;
public class UIControllerGameModPractice : UIController {
}
