using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows one value of the current user and follows each user update while update is true.
/// </summary>
public abstract class UILabelUser : MonoBehaviour
{
	public Text label;

	/// <summary>
	/// When false the label keeps its text, so a popup can show the old value during a reward.
	/// </summary>
	[HideInInspector]
	public bool update = true;

	void Start()
	{
		Singleton<UserManager>.Instance.onUpdateUser += onUpdateUser;
		onUpdateUser();
	}

	void OnDestroy()
	{
		try
		{
			Singleton<UserManager>.Instance.onUpdateUser -= onUpdateUser;
		}
		catch (System.NullReferenceException) { }
	}

	void onUpdateUser()
	{
		// No user before the first login.
		User user = Singleton<UserManager>.Instance.currentUser;
		if (update && user != null)
			label.text = value(user).ToString();
	}

	protected abstract int value(User user);
}
