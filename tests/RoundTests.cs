/*
 * Plays rounds from the menu and checks the round's rules: how the spawner lays out its rings of
 * segments, how holding the right or a wrong track changes volume, score, tints and the track
 * sliders, and how the cursor moves. Deal puts one clip on every segment, so whatever reaches the
 * cursor in the next seconds is known in advance. Track reads a lane's slider by its object name,
 * Track0 to Track7. The tests advance whole frames of World.frameTime, so each duration is rounded
 * to a count of frames.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RoundTests
{
	static float Track(int i)
	{
		return GameObject.Find("Track" + i).GetComponent<Slider>().value;
	}

	// Puts clip on every segment; those that pass the cursor in the next seconds keep it.
	static void Deal(GameController game, AudioClip clip)
	{
		foreach (MusicSequence ms in game.SequenceList())
		{
			ms.clip = clip;
		}
	}

	[Fact]
	public void SpawnerBuildsEightRingsOfRegisteredSegments()
	{
		GameController game = World.StartRound();
		SequenceSpawner spawner = game.spawner;
		AudioClip[] clips = Resources.LoadAll<AudioClip>("NewSong");
		List<MusicSequence> sequences = game.SequenceList();

		for (int i = 0; i < 8; i++)
		{
			int segments = sequences.Count(ms => ms.GetComponent<MeshFilter>().mesh == spawner.sequenceMesh[i]);
			// Each ring needs enough segments to go all the way round: an angle of 50 gives
			// ceil(7.2) = 8 segments, and an angle of 45 gives exactly 8.
			Assert.Equal((int)Math.Ceiling(360 / spawner.sequenceAngle[i]), segments);
		}
		// Distinct guards against a segment being registered twice in the list.
		Assert.Equal(102, sequences.Distinct().Count());
		Assert.Equal(6, clips.Length);
		foreach (MusicSequence ms in sequences)
		{
			Assert.Contains(ms.clip, clips);
			// A segment's texture is named after its clip, so the picture always matches the
			// sound.
			Assert.Equal(ms.clip.name, ms.meshRenderer.material.mainTexture.name);
			Assert.True(ms.transform.parent == spawner.disk);
		}
	}

	[Fact]
	public void HoldingAnActiveTrackScoresAndLightsItsSegments()
	{
		GameController game = World.StartRound();
		AudioClip clip = game.activeClips[0];
		// The test pairs the first active clip with the controller's first AudioSource.
		AudioSource track = game.GetComponents<AudioSource>()[0];
		Deal(game, clip);
		// The lambda is run again each time it is called, so it reads the tints as they are at
		// that moment.
		Func<Color[]> tints = () => game.SequenceList().Where(ms => ms.clip == clip).Select(ms => ms.meshRenderer.material.GetColor("_TintColor")).ToArray();

		World.Run(0.5f);
		Assert.Equal(1, track.volume);
		Assert.Equal("Score: 5", GameObject.Find("Score").GetComponent<Text>().text);
		Assert.NotNull(GameObject.Find("Burst(Clone)"));
		Assert.All(tints(), tint => Assert.Equal(Color.white, tint));

		// The bonus holds the score for 8 seconds, then dims the track's segments again.
		World.Run(1.5f);
		Assert.Equal("Score: 5", GameObject.Find("Score").GetComponent<Text>().text);
		Assert.Null(GameObject.Find("Burst(Clone)"));
		// By now 8.5 seconds have passed, more than the 8 seconds of the bonus.
		World.Run(6.5f);
		Assert.All(tints(), tint => Assert.Equal(new Color(0.4f, 0.4f, 0.4f, 1), tint));
		Assert.False(game.loseMessage.activeSelf);
	}

	[Fact]
	public void AWrongSegmentPlaysNoiseAndTheRoundEndsWhenAllTracksFade()
	{
		GameController game = World.StartRound();
		// First throws if every loaded clip is already active; the test relies on at least one
		// clip not being in play.
		AudioClip wrong = Resources.LoadAll<AudioClip>("NewSong").First(clip => !game.activeClips.Contains(clip));
		Deal(game, wrong);
		float start = Track(0);

		World.Run(0.5f);
		// Index 4 is the source this test expects to sound while a wrong segment is held.
		Assert.Equal(1, game.GetComponents<AudioSource>()[4].volume);
		// Twice as fast as time: a second of hold drained in half a second.
		Assert.Equal(start - 0.5f, Track(0), 2);

		World.Run(1.8f);
		Assert.False(game.loseMessage.activeSelf);
		World.Run(0.3f);
		// With no correct segment held, the round is lost between 2.3 and 2.6 seconds after it
		// starts.
		Assert.True(game.loseMessage.activeSelf);
		Assert.Equal("Game Over\nYour Score:\n0", game.loseMessage.GetComponentInChildren<Text>().text);
	}

	[Fact]
	public void ArrowsMoveTheCursorOneLaneAPressWithinTheDiskUnlessPaused()
	{
		GameController game = World.StartRound();
		// Second copies destroy themselves, and the first ones go on.
		GameObject second = new GameObject("Second");
		second.AddComponent<PlayerInput>();
		second.AddComponent<GameController>();
		// The later copies must not replace the existing controller instance.
		Assert.Same(game, GameController.instance);

		// Nine presses are more than are needed, so the lane stops at its upper bound of 7.
		for (int i = 0; i < 9; i++)
		{
			Engine.RunFrame(World.frameTime, KeyCode.UpArrow);
		}
		Assert.Equal(7, PlayerInput.instance.lane);
		Engine.RunFrame(World.frameTime, KeyCode.DownArrow);
		Engine.RunFrame(World.frameTime);
		Assert.Equal(6, PlayerInput.instance.lane);
		Assert.Equal(4.5f, game.cursor.position.y);

		game.pause = true;
		// While paused, the press is ignored and the lane stays at 6.
		Engine.RunFrame(World.frameTime, KeyCode.DownArrow);
		Assert.Equal(6, PlayerInput.instance.lane);
	}
}
