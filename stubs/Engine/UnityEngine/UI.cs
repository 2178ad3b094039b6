// Stand-in for the Unity engine's UI-side components (Canvas, CanvasGroup, AudioSource, the touch keyboard)
// and the UnityEngine.UI components: they hold their values; nothing is drawn or played.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Setters here store whatever value they get; where Unity clamps or replaces the value, the
	/// comments below say so.
	/// </summary>
	public class Canvas : Behaviour
	{
		/// <summary>A fixed 640x1136 portrait screen.</summary>
		public Rect pixelRect { get { return new Rect(0f, 0f, 640f, 1136f); } }
	}

	public class CanvasGroup : Behaviour
	{
		float _alpha = 1f;

		public float alpha { get { return _alpha; } set { _alpha = value; } }
	}

	/// <summary>Keeps its settings; a blank clip has no length, so only a looping Play counts as playing.</summary>
	public class AudioSource : Behaviour
	{
		AudioClip _clip;
		bool _mute, _loop, _playing;
		float _volume = 1f;

		public AudioClip clip { get { return _clip; } set { _clip = value; } }
		public bool mute { get { return _mute; } set { _mute = value; } }
		/// <summary>
		/// Stored unclamped; Unity keeps AudioSource.volume within 0 to 1.
		/// </summary>
		public float volume { get { return _volume; } set { _volume = value; } }
		public bool loop { get { return _loop; } set { _loop = value; } }
		public bool isPlaying { get { return _playing && _loop; } }
		public void Play() { _playing = true; }
		public void Stop() { _playing = false; }
		public void PlayOneShot(AudioClip clip) { }
	}

	public enum TouchScreenKeyboardType { Default, ASCIICapable, NumbersAndPunctuation, URL, NumberPad, PhonePad, NamePhonePad, EmailAddress }

	public class TouchScreenKeyboard
	{
		public static bool hideInput { get; set; }
	}
}

namespace UnityEngine.UI
{
	public abstract class Graphic : Behaviour
	{
		Color _color = Color.white;

		public virtual Color color { get { return _color; } set { _color = value; } }
	}

	public abstract class MaskableGraphic : Graphic { }

	public class Text : MaskableGraphic
	{
		string _text = "";

		/// <summary>
		/// null is kept as null; Unity's Text setter stores an empty string instead.
		/// </summary>
		public virtual string text { get { return _text; } set { _text = value; } }
	}

	public class Image : MaskableGraphic
	{
		Sprite _sprite;
		float _fillAmount = 1f;
		bool _preserveAspect;

		public Sprite sprite { get { return _sprite; } set { _sprite = value; } }
		/// <summary>
		/// Stored unclamped; Unity's Image clamps fillAmount to 0..1, so 1.5 reads back as 1 there
		/// but 1.5 here.
		/// </summary>
		public float fillAmount { get { return _fillAmount; } set { _fillAmount = value; } }
		public bool preserveAspect { get { return _preserveAspect; } set { _preserveAspect = value; } }
	}

	public struct SpriteState
	{
		public Sprite highlightedSprite { get; set; }
		public Sprite pressedSprite { get; set; }
		public Sprite disabledSprite { get; set; }
	}

	public class Selectable : Behaviour
	{
		bool _interactable = true;
		Graphic _targetGraphic;
		SpriteState _spriteState;

		public bool interactable { get { return _interactable; } set { _interactable = value; } }
		public SpriteState spriteState { get { return _spriteState; } set { _spriteState = value; } }

		/// <summary>The Image on the same object (added when missing), as the editor sets it up.</summary>
		public Graphic targetGraphic
		{
			get { return _targetGraphic ?? (_targetGraphic = GetComponent<Image>() ?? gameObject.AddComponent<Image>()); }
			set { _targetGraphic = value; }
		}

		public Image image { get { return targetGraphic as Image; } set { targetGraphic = value; } }
	}

	public class Button : Selectable
	{
		public class ButtonClickedEvent
		{
			readonly List<Action> listeners = new List<Action>();

			public void AddListener(Action call) { listeners.Add(call); }
			public void RemoveListener(Action call) { listeners.Remove(call); }
			public void Invoke() { foreach (Action call in listeners.ToArray()) call(); }
		}

		[NonSerialized] ButtonClickedEvent _onClick;

		public ButtonClickedEvent onClick { get { return _onClick ?? (_onClick = new ButtonClickedEvent()); } }
	}

	public class InputField : Selectable
	{
		public enum ContentType { Standard, Autocorrected, IntegerNumber, DecimalNumber, Alphanumeric, Name, EmailAddress, Password, Pin, Custom }

		string _text = "";
		ContentType _contentType;
		TouchScreenKeyboardType _keyboardType;

		public string text { get { return _text; } set { _text = value ?? ""; } }
		public ContentType contentType { get { return _contentType; } set { _contentType = value; } }
		public TouchScreenKeyboardType keyboardType { get { return _keyboardType; } set { _keyboardType = value; } }
	}
}
