using System;
using UnityEngine;

// The engine is static, so the tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the engine stand-in for the tests, with the example's scenes.
/// </summary>
static class World
{
	public const float frameTime = 1f / 30;

	// Destroys what earlier tests left, and builds scene index of the example's build.
	public static void Load(int scene)
	{
		Engine.scenes = Scenes.all;
		Application.LoadLevel(scene);
		Engine.RunFrame(0);
	}

	public static void Clear()
	{
		Engine.scenes = new Action[] { delegate { } };
		Application.LoadLevel(0);
		Engine.RunFrame(0);
	}

	public static void Run(float seconds, params KeyCode[] keys)
	{
		for (int i = 0; i < Math.Round(seconds / frameTime); i++)
		{
			Engine.RunFrame(frameTime, keys);
		}
	}

	// From the menu, as the Play button does: the game scene loads at the end of one frame and
	// starts in the next.
	public static GameController StartRound()
	{
		Load(1);
		Scenes.menu.Play();
		Run(2 * frameTime);
		return GameController.instance;
	}
}
