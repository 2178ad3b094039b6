using UnityEngine.UI;

/// <summary>
/// Labelled button whose colour comes from its sprite states; it plays a click sound when released.
/// </summary>
public class UIButtonColor : UIButtonText
{
	public virtual void Start()
	{
		callback += playPointerUpSFX;
	}

	public virtual void playPointerUpSFX()
	{
		Singleton<AudioManager>.Instance.playAudio("01_Click", 1f, false);
	}

	/// <summary>
	/// Clears the transition sprites.
	/// </summary>
	public virtual void reset()
	{
		button.spriteState = new SpriteState();
	}
}
