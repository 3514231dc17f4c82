using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

// The scripts keep static state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the game from the boot level as the example does, with the saved values given, and drives
// it with the same messages: touches, drags, the back key and frames.
public class Game : IDisposable
{
	readonly StringWriter output = new StringWriter();
	readonly TextWriter console = Console.Out;

	public Game(params (string key, int value)[] prefs) : this(3, prefs) { }

	public Game(int frames, params (string key, int value)[] prefs)
	{
		Engine.Reset();
		PlayerPrefs.DeleteAll();
		foreach (var p in prefs) PlayerPrefs.SetInt(p.key, p.value);
		UIMananger.isFirstTimePresentEnable = true;
		GoogleMobileAdsDemoScript.IsNeedShowDialog = false;
		PlayerMovement.Ad_Show_Cnt = 0;
		PlayerMovement.Ad_Video_Show_Cnt = 0;
		typeof(UIMananger).GetField("tutorialCalled", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
		Console.SetOut(output);
		Engine.sceneBuilder = SceneBuilder.Build;
		Application.LoadLevel("Boot");
		Frames(frames);
	}

	public string Output { get { return output.ToString(); } }
	public UIMananger UI { get { return Find("UI").GetComponent<UIMananger>(); } }

	public void Frames(int n)
	{
		for (int i = 0; i < n; i++) Engine.Frame();
	}

	public GameObject Find(string name) { return GameObject.Find(name); }

	public void Click(string name)
	{
		GameObject g = Find(name);
		Assert.True(g != null, name + " is not on screen");
		g.SendMessage("OnPress", true);
		g.SendMessage("OnPress", false);
		g.SendMessage("OnClick");
		Frames(1);
	}

	public void Drag(string name, float dx)
	{
		GameObject g = Find(name);
		g.SendMessage("OnPress", true);
		g.SendMessage("OnDrag", new Vector2(dx, 0));
		g.SendMessage("OnPress", false);
		Frames(1);
	}

	public void Back()
	{
		Engine.KeyDown(KeyCode.Escape);
		Frames(1);
	}

	// Once the game-over panel is in, Retry reloads Main.
	public void Retry()
	{
		Frames(31);
		Click("Retry");
	}

	// Taps to start and runs, without turning, until the run ends.
	public void Run()
	{
		Click("Tap");
		for (int i = 0; i < 2000 && !PlayerMovement.isGameOver; i++) Engine.Frame();
		Assert.True(PlayerMovement.isGameOver);
	}

	public static T Field<T>(object target, string name)
	{
		return (T)target.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(target);
	}

	public void Dispose() { Console.SetOut(console); }
}
