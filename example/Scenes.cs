using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the scenes of the build in code, by build index: 0 the intro movie, 1 the menu, 2 the
/// game, which the menu loads on top of itself.
/// </summary>
public static class Scenes
{
	public static readonly Action[] all = { Intro, Menu, Game };

	// The menu of the live scene 1, for the host's clicks; null while there is none.
	public static MenuFunctions menu;

	public static void Intro()
	{
		// A blank placeholder movie, four seconds long, with a silent sound track.
		MovieTexture movie = new MovieTexture();
		movie.name = "IntroMovie";
		movie.duration = 4;
		movie.audioClip = AudioClip.Create("IntroMovie", 4 * 8000, 1, 8000, false);

		GameObject screen = new GameObject("MovieScreen");
		Material material = new Material();
		material.mainTexture = movie;
		screen.AddComponent<MeshRenderer>().material = material;
		screen.AddComponent<MovieSkip>();
	}

	public static void Menu()
	{
		menu = new GameObject("Menu").AddComponent<MenuFunctions>();
		menu._PlayBtn = new GameObject("PlayBtn");
		menu._ExitBtn = new GameObject("ExitBtn");
		menu._AboutBtn = new GameObject("AboutBtn");
		menu._ToMenuBtn = Hidden("ToMenuBtn");
		menu._ShowMenuBtn = Hidden("ShowMenuBtn");
		menu._AboutText = Hidden("AboutText");
		menu._SliderGroup = Hidden("SliderGroup");

		for (int i = 0; i < 4; i++)
		{
			new GameObject("Track" + i).AddComponent<Slider>().transform.SetParent(menu._SliderGroup.transform);
		}
		Text score = new GameObject("Score").AddComponent<Text>();
		score.text = "Score: 0";
		score.transform.SetParent(menu._SliderGroup.transform);
	}

	public static void Game()
	{
		new GameObject("DiskBackground");

		GameObject loseMessage = new GameObject("LoseMessage");
		new GameObject("LoseText").AddComponent<Text>().transform.SetParent(loseMessage.transform);
		loseMessage.SetActive(false);

		// The prefab that each score bursts from: an inactive template.
		GameObject burst = new GameObject("Burst");
		burst.SetActive(false);
		burst.AddComponent<ParticleSystem>().startLifetime = 1;
		burst.AddComponent<DestroyWhenEmpty>();

		SequenceSpawner spawner = new GameObject("SequenceSpawner").AddComponent<SequenceSpawner>();
		spawner.ringCount = 8;
		spawner.sequenceAngle = new float[] { 45, 40, 36, 30, 30, 24, 20, 20 };
		spawner.sequenceMesh = new Mesh[8];
		for (int i = 0; i < 8; i++)
		{
			spawner.sequenceMesh[i] = Segment(1 + 0.4f * i, 1.4f + 0.4f * i, spawner.sequenceAngle[i]);
		}
		spawner.sequenceMat = new Material();

		GameObject controller = new GameObject("GameController");
		GameController game = controller.AddComponent<GameController>();
		game.cursor = new GameObject("Cursor").transform;
		game.spawner = spawner;
		game._particleSystem = burst.GetComponent<ParticleSystem>();
		game.noise = AudioClip.Create("noise", 8000, 1, 8000, false);
		game.loseMessage = loseMessage;
		controller.AddComponent<PlayerInput>();
	}

	static GameObject Hidden(string name)
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		return go;
	}

	// One segment of a ring: an annulus sector from 0 to angle degrees in the XY plane.
	static Mesh Segment(float inner, float outer, float angle)
	{
		const int steps = 4;
		Mesh mesh = new Mesh();
		mesh.vertices = new Vector3[2 * (steps + 1)];
		mesh.triangles = new int[6 * steps];
		for (int j = 0; j <= steps; j++)
		{
			float radians = angle * j / steps * Mathf.Deg2Rad;
			mesh.vertices[2 * j] = new Vector3(inner * MathF.Cos(radians), inner * MathF.Sin(radians), 0);
			mesh.vertices[2 * j + 1] = new Vector3(outer * MathF.Cos(radians), outer * MathF.Sin(radians), 0);
			if (j < steps)
			{
				int[] quad = { 2 * j, 2 * j + 1, 2 * j + 3, 2 * j, 2 * j + 3, 2 * j + 2 };
				quad.CopyTo(mesh.triangles, 6 * j);
			}
		}
		return mesh;
	}
}
