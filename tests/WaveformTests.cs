/*
 * Tests the waveform code against short WAV clips that the constructor writes into a fresh
 * temporary folder, together with clips built in memory. One test checks that the texture builder
 * draws every clip of each style, in folder order, onto 256 × 128 textures. One checks that a
 * waveform line is rebuilt only after its transform moves, one checks trimming of each
 * AudioSource's clip, and one checks that random picks come from the folder of the chosen style.
 * AssertLine holds the one rule the line tests share: the line has three quarters of the clip's
 * sample count, and its points are spread over the whole clip.
 */
using System;
using System.IO;
using System.Text;
using UnityEngine;
using Xunit;

// Each test works in a folder of its own, with clips it writes under Assets/Resources.
public class WaveformTests : IDisposable
{
	/// <summary>
	/// The directory is saved before the constructor changes it, so Dispose can put it back after
	/// each test.
	/// </summary>
	readonly string _home = Directory.GetCurrentDirectory();

	public WaveformTests()
	{
		World.Clear();
		Directory.SetCurrentDirectory(Directory.CreateTempSubdirectory().FullName);
		// The Rock folder gets two clips and the other two styles one each, with different lengths
		// and seeds so that no two waves are alike.
		WriteWav("Rock/A.wav", 40, 1);
		WriteWav("Rock/B.wav", 80, 2);
		WriteWav("Jazz/C.wav", 60, 3);
		WriteWav("Classical/D.wav", 20, 4);
	}

	public void Dispose()
	{
		Directory.SetCurrentDirectory(_home);
	}

	// A 16-bit mono PCM clip of a saw wave that is nowhere near silent.
	static void WriteWav(string path, int samples, int seed)
	{
		path = Path.Combine("Assets", "Resources", path);
		Directory.CreateDirectory(Path.GetDirectoryName(path));
		using (BinaryWriter writer = new BinaryWriter(File.Create(path)))
		{
			writer.Write(Encoding.ASCII.GetBytes("RIFF"));
			// The RIFF size counts the 36 header bytes after this field plus the data: 40 samples
			// give 36 + 80 = 116.
			writer.Write(36 + 2 * samples);
			writer.Write(Encoding.ASCII.GetBytes("WAVEfmt "));
			// The fmt chunk is 16 bytes: PCM format 1, one channel, 8000 Hz, a byte rate of 8000 ×
			// 2 = 16000, a block of 2 bytes and 16 bits per sample.
			writer.Write(16);
			writer.Write((short)1);
			writer.Write((short)1);
			writer.Write(8000);
			writer.Write(16000);
			writer.Write((short)2);
			writer.Write((short)16);
			writer.Write(Encoding.ASCII.GetBytes("data"));
			writer.Write(2 * samples);
			for (int i = 0; i < samples; i++)
			{
				// The step (i·37 + seed·11) mod 64 runs from 0 to 63, so the samples lie between
				// −16000 and 15500; for example, i = 0 and seed = 1 give 11 × 500 − 16000 =
				// −10500.
				writer.Write((short)((i * 37 + seed * 11) % 64 * 500 - 16000));
			}
		}
	}

	static AudioClip Clip(int samples)
	{
		float[] data = new float[samples];
		for (int i = 0; i < samples; i++)
		{
			// Each sample is sin(i) in radians, so the values stay within −1 to 1 and change from
			// one sample to the next.
			data[i] = MathF.Sin(i);
		}
		AudioClip clip = AudioClip.Create("Clip", samples, 1, 8000, false);
		clip.SetData(data, 0);
		return clip;
	}

	static void AssertLine(LineRenderer line, AudioClip clip, Transform at)
	{
		float[] data = new float[clip.samples];
		clip.GetData(data, 0);
		// A 100-sample clip gives 75 points, because the count is cut down to three quarters and
		// truncated.
		Assert.Equal((int)(clip.samples * 0.75f), line.positionCount);
		for (int i = 0; i < line.positionCount; i++)
		{
			// Point i takes the sample at (int)(i / 0.75), for example i = 4 takes sample 5, and
			// its x is the index i, all in the transform's local space.
			Vector3 expected = at.TransformPoint(new Vector3(i, data[(int)(i * (1f / 0.75f))], 0));
			Assert.True(line.GetPosition(i) == expected);
		}
	}

	[Fact]
	public void WaveformTexturesDrawsEveryClipOfEachStyleInOrder()
	{
		WaveformTextures textures = new GameObject("Textures").AddComponent<WaveformTextures>();
		// Before the first frame no texture has been made, so even index 0 returns null.
		Assert.Null(textures.GetWaveformTexture(0));

		Engine.RunFrame(World.frameTime);

		// Each waveform leaves the view once drawn.
		Assert.Null(GameObject.Find("waveform"));
		// GameObject.Find no longer sees the waveforms, yet FindObjectsOfTypeAll still returns all
		// four, one for each clip written.
		WaveformVisualisation[] waveforms = Resources.FindObjectsOfTypeAll<WaveformVisualisation>();
		Assert.Equal(4, waveforms.Length);
		Assert.Equal(4, textures.waveformTextures.Count);
		Assert.All(textures.waveformTextures, texture => Assert.True(texture.width == 256 && texture.height == 128));
		Assert.Same(textures.waveformTextures[3], textures.GetWaveformTexture(3));
		Assert.Null(textures.GetWaveformTexture(-1));
		// Only indexes 0 to 3 are valid; below or past the list the result is null.
		Assert.Null(textures.GetWaveformTexture(4));

		// Rock, then Jazz, then Classical; each line at x = 500 + 0.0001 i, y = 10 samples.
		int j = 0;
		// The styles are checked in the same order as the waveforms were made, so j pairs each
		// clip with its own line.
		foreach (string path in new[] { "Rock", "Jazz", "Classical" })
		{
			foreach (AudioClip clip in Resources.LoadAll<AudioClip>(path))
			{
				Transform waveform = waveforms[j++].transform;
				LineRenderer line = waveform.GetComponent<LineRenderer>();
				AssertLine(line, clip, waveform);
				Assert.Equal(500 + 0.0001f * 9, line.GetPosition(9).x, 3);
			}
		}
	}

	[Fact]
	public void WaveformVisualisationRedrawsOnlyAfterItMoves()
	{
		WaveformVisualisation visualisation = new GameObject("Line").AddComponent<WaveformVisualisation>();
		visualisation.audio = Clip(100);
		Engine.RunFrame(World.frameTime);
		LineRenderer line = visualisation.GetComponent<LineRenderer>();
		AssertLine(line, visualisation.audio, visualisation.transform);

		Vector3[] marked = new Vector3[line.positionCount];
		// Zeroing the points marks them, so any redraw would overwrite the zeros.
		line.SetPositions(marked);
		Engine.RunFrame(World.frameTime);
		// The transform did not move, so the zeros stay and no redraw took place.
		Assert.True(line.GetPosition(1) == Vector3.zero);

		visualisation.transform.position = new Vector3(3, 2, 1);
		Engine.RunFrame(World.frameTime);
		AssertLine(line, visualisation.audio, visualisation.transform);
	}

	[Fact]
	public void TestTrimsTheClipOfEachAudioSource()
	{
		GameObject go = new GameObject("Trim");
		AudioClip[] clips = { Clip(20000), Clip(17000) };
		foreach (AudioClip clip in clips)
		{
			go.AddComponent<AudioSource>().clip = clip;
		}
		go.AddComponent<Test>();

		Engine.RunFrame(World.frameTime);

		AudioSource[] sources = go.GetComponents<AudioSource>();
		for (int i = 0; i < clips.Length; i++)
		{
			// The expected part skips the first 1000 samples and keeps samples − 16000 of them:
			// 4000 of the 20000-sample clip and 1000 of the 17000-sample one.
			float[] kept = new float[clips[i].samples - 16000];
			clips[i].GetData(kept, 1000);
			float[] trimmed = new float[sources[i].clip.samples];
			sources[i].clip.GetData(trimmed, 0);
			// Assert.Equal compares the two arrays element by element.
			Assert.Equal(kept, trimmed);
		}
	}

	[Fact]
	public void GetRandomClipPicksFromTheStylesFolder()
	{
		// Never started, so it needs no scene.
		GameObject inactive = new GameObject("Inactive");
		inactive.SetActive(false);
		GameController game = inactive.AddComponent<GameController>();

		foreach (MusicStyle style in new[] { MusicStyle.Rock, MusicStyle.Jazz, MusicStyle.Classical })
		{
			AudioClip[] folder = Resources.LoadAll<AudioClip>(style.ToString());
			for (int i = 0; i < 10; i++)
			{
				// Ten draws of each style all come from that style's own folder.
				Assert.Contains(game.GetRandomClip(style), folder);
			}
		}
		// Loading Rock afterwards still finds exactly the two clips the constructor wrote.
		Assert.Equal(2, Resources.LoadAll<AudioClip>("Rock").Length);
	}
}
