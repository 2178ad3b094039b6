/*
 * Screen view for practice mode with only a constructor.
 */
using UnityEngine;

public class UIViewGameModPractice : UIView
{
	public UIViewGameModPractice()
	: base()
	{}
}
