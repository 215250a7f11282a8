using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Renders a waveform picture for each clip in the Rock, Jazz and Classical resource folders into a
/// 256x128 texture, in folder order.
/// </summary>
public class WaveformTextures : MonoBehaviour 
{
	public List<RenderTexture> waveformTextures;

	// Use this for initialization
	void Start () 
	{
		waveformTextures = new List<RenderTexture>();

		GenerateTextures();
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	void GenerateTextures()
	{
		Camera renderCam = new GameObject("RenderCamera").AddComponent<Camera>();
		Transform renderCamTrans = renderCam.GetComponent<Transform>();
		renderCam.orthographic = true;
		// Renders only when asked to below, so that no later frame draws over the last texture.
		renderCam.enabled = false;
		// The camera sits at x = 525, away from the game scene, and frames the waveform objects
		// placed at x = 500.
		renderCamTrans.position = new Vector3(525, 0, -10);

		for (int i = 0; i < (int)MusicStyle.Count; i ++)
		{
			AudioClip[] clips =  Resources.LoadAll<AudioClip>(((MusicStyle)i).ToString());

			
			for (int j = 0; j < clips.Length; j ++)
			{
				WaveformVisualisation visualisation = new GameObject("waveform").AddComponent<WaveformVisualisation>();
				Transform t = visualisation.GetComponent<Transform>();



				// Texture stuff
				RenderTexture tex = new RenderTexture(256, 128, 0);
				// The target is switched before each Render, so each clip gets its own texture.
				renderCam.targetTexture = tex;



				// Must come before TransformPoints, which needs the line renderer and transform
				// set up, and after which LoadData supplies the samples.
				visualisation.Init();
				visualisation.audio = clips[j];
				visualisation.LoadData();

				t.position = new Vector3(500, 0, 0);
				// The x scale of 0.0001 fits one unit per sample into a narrow view.
				t.localScale = new Vector3(0.0001f, 10, 1);

				visualisation.TransformPoints();

				renderCam.Render();
				// Out of view once drawn, so that the next texture shows its own clip alone.
				visualisation.gameObject.SetActive(false);

				waveformTextures.Add(tex);
			}




		}
	}

	public RenderTexture GetWaveformTexture(int i)
	{
		// Returns null for any index outside the list and before Start has built it.
		if (waveformTextures == null)
		{
			return null;
		}
		
		if (i < 0)
		{
			return null;
		}
		
		if (i >= waveformTextures.Count)
		{
			return null;
		}
		
		return waveformTextures[i];
	}
}
