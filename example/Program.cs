// The host's part, as the device and the engine would play it: loads the boot level, then turns each
// line of standard input into frames, a touch, a key or a pause, and runs a frame after it.
using System;
using System.Globalization;
using UnityEngine;

static class Program
{
	static void Main()
	{
		Engine.sceneBuilder = SceneBuilder.Build;
		Application.LoadLevel("Boot");
		for (int i = 0; i < 3; i++) Engine.Frame();
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null)
		{
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length > 0 && Run(words)) Engine.Frame();
		}
	}

	static bool Run(string[] words)
	{
		int count;
		float dx;
		GameObject target = words.Length > 1 ? GameObject.Find(words[1]) : null;
		switch (words[0])
		{
			case "frames":
				if (words.Length < 2 || !int.TryParse(words[1], out count)) break;
				for (int i = 1; i < count && !Engine.quit; i++) Engine.Frame();
				return true;
			case "click":
				if (target == null) return NoObject(words);
				target.SendMessage("OnPress", true);
				target.SendMessage("OnPress", false);
				target.SendMessage("OnClick");
				return true;
			case "drag":
				if (target == null) return NoObject(words);
				if (words.Length < 3 || !float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out dx)) break;
				target.SendMessage("OnPress", true);
				target.SendMessage("OnDrag", new Vector2(dx, 0));
				target.SendMessage("OnPress", false);
				return true;
			case "key":
				if (words.Length < 2 || words[1] != "Escape") break;
				Engine.KeyDown(KeyCode.Escape);
				return true;
			case "pause":
			case "resume":
				Engine.Pause(words[0] == "pause");
				return true;
			case "screen":
				Show();
				return true;
		}
		Console.WriteLine("unknown command: " + string.Join(" ", words));
		return false;
	}

	static bool NoObject(string[] words)
	{
		Console.WriteLine("no active object named " + (words.Length > 1 ? words[1] : "(none)"));
		return false;
	}

	// The active panels and dialogs under the UI root, then every active label with its text.
	static void Show()
	{
		Transform ui = GameObject.Find("UI").transform;
		string shown = "";
		foreach (Transform t in ui)
			if (t.gameObject.activeSelf) shown += (shown == "" ? "" : ", ") + t.name;
		Console.WriteLine("[screen] " + shown);
		Labels(ui);
	}

	static void Labels(Transform t)
	{
		if (!t.gameObject.activeSelf) return;
		UILabel label = t.GetComponent<UILabel>();
		if (label != null && label.enabled && label.alpha > 0) Console.WriteLine("  " + t.name + ": " + label.text);
		foreach (Transform child in t) Labels(child);
	}
}
