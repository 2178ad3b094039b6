using System.Collections.Generic;

/// <summary>
/// A named failure with a title and message for display. Subclasses pick texts by name in setInfo,
/// which the constructors call after name and data are set. The name "none" means success.
/// </summary>
public class Error : DataObject
{
	public string name;
	public string title;
	public string message;

	public Error() : this(string.Empty)
	{
	}

	public Error(string _name) : this(_name, null)
	{
	}

	/// <summary>
	/// Null data leaves the object empty, so getString returns "" for every key.
	/// </summary>
	public Error(string _name, Dictionary<string, object> _data)
	{
		name = _name;
		if (_data != null)
			data = _data;
		setInfo();
	}

	protected virtual void setInfo()
	{
		title = TextManager.GetText("error_title");
		message = TextManager.GetText("error_message");
	}

	public void setTitle(string _title)
	{
		title = _title;
	}

	public void setMessage(string _message)
	{
		message = _message;
	}
}
