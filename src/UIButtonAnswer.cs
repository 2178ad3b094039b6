/*
 * Shows one answer choice as a button whose colour follows a STATE value. setState stores the
 * state and updateSprite swaps the Image sprite and the Button's SpriteState to that colour's
 * normal and pressed pair. Start and active(answer) return the button to BLUE, and block disables
 * it and turns it GREY. The move coroutine clears the label, waits, re-enables the object, then
 * slides it down 50 units while fading it in over 0.2 s.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using DG.Tweening;

public class UIButtonAnswer : UIButtonColor
{
	public enum STATE
	{
		BLUE, PURPLE, GREEN, RED, GREY,
	}
	
	/** Attributes */
	public int indexAnswer;
	public UIButtonAnswer.STATE currentState;
	public Sprite sprBlueNormal;
	public Sprite sprBluePressed;
	public Sprite sprRedNormal;
	public Sprite sprRedPressed;
	public Sprite sprGreenNormal;
	public Sprite sprGreenPressed;
	public Sprite sprPurpleNormal;
	public Sprite sprPurplePressed;
	public Sprite sprGreyNormal;
	public Sprite sprGreyPressed;
	
	public UIButtonAnswer()
	: base()
	{}
	
	public override void Start()
	{
		this.setState(UIButtonAnswer.STATE.BLUE);
		base.Start();
	}
	
	public void active(string answer)
	{
		this.label.text = answer;
		this.active();
		this.setState(UIButtonAnswer.STATE.BLUE);
	}
	
	public void block()
	{
		this.button.interactable = false;
		this.setState(UIButtonAnswer.STATE.GREY);
	}
	
	public void deactive(string answer)
	{
		this.label.text = answer;
		this.deactive();
	}
	
	/// <summary>
	/// The body is empty, so a pointer-up on an answer button runs no sound code from this
	/// override.
	/// </summary>
	public override void playPointerUpSFX()
	{
    }
	
	/// <summary>
	/// All colour changes should go through here so that currentState and the shown sprites stay in
	/// step.
	/// </summary>
	public void setState(UIButtonAnswer.STATE state)
	{
		this.currentState = state;
		this.updateSprite();
	}
	
	private void updateSprite()
	{
		// Built fresh on each call, so if currentState matches no case the button ends up with an
		// empty SpriteState.
		SpriteState spriteState = new SpriteState();
		
		switch(this.currentState)
		{
		case UIButtonAnswer.STATE.BLUE:
			this.button.targetGraphic.GetComponent<Image>().sprite = this.sprBlueNormal;
			spriteState.highlightedSprite = this.sprBlueNormal;
			spriteState.pressedSprite = this.sprBluePressed;
			spriteState.disabledSprite = this.sprBlueNormal;
			break;
		case UIButtonAnswer.STATE.GREEN:
			this.button.targetGraphic.GetComponent<Image>().sprite = this.sprGreenNormal;
			spriteState.highlightedSprite = this.sprGreenNormal;
			spriteState.pressedSprite = this.sprGreenPressed;
			spriteState.disabledSprite = this.sprGreenNormal;
			break;
		case UIButtonAnswer.STATE.RED:
			this.button.targetGraphic.GetComponent<Image>().sprite = this.sprRedNormal;
			spriteState.highlightedSprite = this.sprRedNormal;
			spriteState.pressedSprite = this.sprRedPressed;
			spriteState.disabledSprite = this.sprRedNormal;
			break;
		case UIButtonAnswer.STATE.PURPLE:
			this.button.targetGraphic.GetComponent<Image>().sprite = this.sprPurpleNormal;
			spriteState.highlightedSprite = this.sprPurpleNormal;
			spriteState.pressedSprite = this.sprPurplePressed;
			// Unlike the other states, PURPLE uses the grey sprite when disabled, so a disabled
			// purple button looks grey.
			spriteState.disabledSprite = this.sprGreyNormal;
			break;
		case UIButtonAnswer.STATE.GREY:
			this.button.targetGraphic.GetComponent<Image>().sprite = this.sprGreyNormal;
			spriteState.highlightedSprite = this.sprGreyNormal;
			spriteState.pressedSprite = this.sprGreyPressed;
			spriteState.disabledSprite = this.sprGreyNormal;
			break;
		}
		
		// SpriteState is a struct, so it only takes effect once it is assigned back to the button.
		this.button.spriteState = spriteState;
	}
	
	/// <summary>
	/// Keeps only a grey disabled sprite and clears the highlighted and pressed sprites; the
	/// Image's current sprite is left as it is.
	/// </summary>
	public override void reset()
	{
		SpriteState spriteState = new SpriteState();
		spriteState.disabledSprite = this.sprGreyNormal;
		this.button.spriteState = spriteState;
	}

	/// <summary>
	/// Needs a CanvasGroup on the same GameObject, or the alpha step fails after the delay.
	/// </summary>
	public IEnumerator move(float delay)
	{
		deactive(string.Empty);
		yield return new WaitForSeconds(delay);
		this.gameObject.SetActive(true);
		setState(UIButtonAnswer.STATE.BLUE);
		setActive(false);

		this.transform.localPosition += new Vector3(0, 50, 0);
		// The target is computed after the shift, so it is the original position. For example, at
		// y 0 the button jumps to 50 and eases back to 0 in 0.2 s.
		DOTween.To(() => this.transform.localPosition, y => this.transform.localPosition = y, this.transform.localPosition - new Vector3(0, 50, 0), 0.2f).SetEase(Ease.OutExpo);
		CanvasGroup grp = this.GetComponent<CanvasGroup>();
		grp.alpha = 0f;
		DOTween.To(() => grp.alpha, y => grp.alpha = y, 1, 0.2f);
	}
}
