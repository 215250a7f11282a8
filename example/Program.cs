using System;
using System.Collections.Generic;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Runs the game in the console from scene 0, about 30 frames a second. The arrow keys move the
/// cursor, any key skips the movie, and letter keys click the buttons shown; a status line is
/// printed whenever it changes.
/// </summary>
public static class Program
{
	const float _frameTime = 1f / 30;

	const string _buttonKeys = "PXABMT";
	static readonly string[] _buttonLabels = { "Play", "Exit", "About", "Back", "Menu", "To menu" };

	public static void Main()
	{
		Engine.scenes = Scenes.all;
		Application.LoadLevel(0);
		string shown = null;

		while (Application.isPlaying)
		{
			List<KeyCode> keys = new List<KeyCode>();
			while (Console.KeyAvailable)
			{
				ConsoleKeyInfo key = Console.ReadKey(true);
				keys.Add(key.Key == ConsoleKey.UpArrow ? KeyCode.UpArrow : key.Key == ConsoleKey.DownArrow ? KeyCode.DownArrow : (KeyCode)char.ToLowerInvariant(key.KeyChar));
				Click(char.ToUpperInvariant(key.KeyChar));
			}

			Engine.RunFrame(_frameTime, keys.ToArray());

			string status = Status();
			if (status != shown)
			{
				Console.WriteLine(status);
				shown = status;
			}
			Thread.Sleep((int)(_frameTime * 1000));
		}
	}

	// The menu's buttons in the order of _buttonKeys, and what clicking each calls.
	static GameObject[] Buttons(MenuFunctions menu)
	{
		return new GameObject[] { menu._PlayBtn, menu._ExitBtn, menu._AboutBtn, menu._AboutText, menu._ShowMenuBtn, menu._ToMenuBtn };
	}

	static Action[] Clicks(MenuFunctions menu)
	{
		return new Action[] { menu.Play, menu.Quit, menu.ToAbout, menu.BackFromAbout, menu.ShowMenu, menu.ToMenu };
	}

	static void Click(char key)
	{
		int i = _buttonKeys.IndexOf(key);
		MenuFunctions menu = Scenes.menu;
		if (i >= 0 && menu != null && Buttons(menu)[i].activeSelf)
		{
			Clicks(menu)[i]();
		}
	}

	static string Status()
	{
		MenuFunctions menu = Scenes.menu;
		if (menu == null)
		{
			return "Intro movie (any key skips)";
		}

		string status = "";
		GameObject[] buttons = Buttons(menu);
		for (int i = 0; i < buttons.Length; i++)
		{
			if (buttons[i].activeSelf)
			{
				status += "[" + _buttonKeys[i] + "] " + _buttonLabels[i] + "  ";
			}
		}

		GameController game = GameController.instance;
		if (game != null && PlayerInput.instance != null && menu._SliderGroup.activeSelf)
		{
			status += "| lane " + PlayerInput.instance.lane + " | tracks";
			for (int i = 0; i < 4; i++)
			{
				status += " " + GameObject.Find("Track" + i).GetComponent<Slider>().value.ToString("0.0");
			}
			status += " | " + GameObject.Find("Score").GetComponent<Text>().text;
			if (game.pause)
			{
				status += " | paused";
			}
			if (game.loseMessage.activeSelf)
			{
				status += " | " + game.loseMessage.GetComponentInChildren<Text>().text.Replace('\n', ' ');
			}
		}
		return status;
	}
}
