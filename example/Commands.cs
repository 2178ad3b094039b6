// The start's typed commands: screen, tap NAME, type FIELD TEXT, key NAME, quit.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Commands
{
	/// <summary>Runs one command line; false for quit.</summary>
	public static bool Run(string line)
	{
		string[] words = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return true;
		switch (words[0])
		{
			case "quit":
				return false;
			case "screen":
				Console.Write(screen());
				break;
			case "tap":
				Console.WriteLine(words.Length > 1 && tap(string.Join(" ", words.Skip(1))) ? "tapped " + words[1] : "no button " + (words.Length > 1 ? words[1] : ""));
				break;
			case "type":
				InputField field = words.Length > 1 ? shown().SelectMany(part => part.GetComponentsInChildren<InputField>()).FirstOrDefault(input => input.gameObject.name == words[1]) : null;
				if (field != null)
					field.text = words.Length > 2 ? words[2] : string.Empty;
				Console.WriteLine(field != null ? "typed into " + words[1] : "no field " + (words.Length > 1 ? words[1] : ""));
				break;
			case "key":
				KeyCode key;
				bool known = words.Length > 1 && Enum.TryParse(words[1], out key);
				if (known)
					EngineHost.pressKey((KeyCode)Enum.Parse(typeof(KeyCode), words[1]));
				Console.WriteLine(known ? "key " + words[1] : "no key " + (words.Length > 1 ? words[1] : ""));
				break;
			default:
				Console.WriteLine("commands: screen, tap NAME, type FIELD TEXT, key NAME, quit");
				break;
		}
		return true;
	}

	public static UIPopup openPopup()
	{
		foreach (UIManager.UIPOPUP id in Enum.GetValues(typeof(UIManager.UIPOPUP)))
		{
			if (id != UIManager.UIPOPUP.NONE && Singleton<UIManager>.Instance.isPopupDisplayed(id))
				return Singleton<UIManager>.Instance.getPopup(id);
		}
		return null;
	}

	/// <summary>What a tap or a look reaches, the frontmost first: the server message, the open popup, the current view, its controller, its templates, the header, the sub-header and the main menu.</summary>
	static List<Component> shown()
	{
		UIManager manager = Singleton<UIManager>.Instance;
		UIManager.UIMENU menu = manager.currentContent;
		List<Component> parts = new List<Component>();
		CanvasServerInfo serverInfo = Singleton<CanvasManager>.Instance.canvasServerInfo;
		if (serverInfo.gameObject.activeInHierarchy)
			parts.Add(serverInfo);
		parts.Add(openPopup());
		parts.Add(manager.getView(menu));
		parts.Add(manager.getController(menu));
		parts.Add(manager.getHeader(menu));
		parts.Add(manager.getSubHeader(menu));
		parts.Add(Singleton<CanvasMainscreen>.Instance.header);
		parts.Add(Singleton<CanvasMainscreen>.Instance.subHeader);
		parts.Add(Scene.mainMenu);
		return parts.Where(part => part != null && part.gameObject.activeInHierarchy).ToList();
	}

	/// <summary>Taps NAME on the frontmost part that has it, else on a shown part's child: "OBJECT.NAME" on the child object named OBJECT, "NAME N" on the Nth one that has it (a list's slot).</summary>
	public static bool tap(string handler)
	{
		string[] words = handler.Split(' ');
		int skip = words.Length > 1 && int.TryParse(words[1], out int nth) ? nth - 1 : 0;
		string[] named = words[0].Split('.', 2);
		List<Component> parts = shown();
		foreach (Component part in parts.Concat(parts.SelectMany(shownPart => shownPart.GetComponentsInChildren<MonoBehaviour>()).Except(parts)))
		{
			if (named.Length == 2 && part.gameObject.name != named[0])
				continue;
			MethodInfo method = part.GetType().GetMethod(named[named.Length - 1], BindingFlags.Public | BindingFlags.Instance, null, Type.EmptyTypes, null);
			if (method != null && skip-- == 0)
			{
				method.Invoke(part, null);
				return true;
			}
		}
		return false;
	}

	/// <summary>The nearest name up from a button that isn't "button" (a UIButton's Button is named so).</summary>
	static string buttonName(Transform button)
	{
		return button.gameObject.name != "button" || button.parent == null ? button.gameObject.name : buttonName(button.parent);
	}

	public static string screen()
	{
		UIPopup popup = openPopup();
		string text = "menu " + Singleton<UIManager>.Instance.currentContent + ", popup " + (popup != null ? popup.id.ToString() : "none") + "\n";
		HashSet<Component> seen = new HashSet<Component>();
		foreach (Component part in shown())
		{
			foreach (Component component in part.GetComponentsInChildren<Component>().Where(seen.Add))
			{
				string owner = component.transform.parent != null ? component.transform.parent.gameObject.name + "." : string.Empty;
				if (component is Text)
					text += "  " + owner + component.gameObject.name + ": \"" + ((Text)component).text + "\"\n";
				else if (component is InputField)
					text += "  " + owner + component.gameObject.name + ": [" + ((InputField)component).text + "]\n";
				else if (component is Button && ((Button)component).interactable)
					text += "  button " + buttonName(component.transform) + "\n";
			}
		}
		return text;
	}
}
