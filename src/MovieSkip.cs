/*
 * Plays the renderer's movie texture with its audio through an added AudioSource, and loads scene
 * 1 on any key press or once the movie stops playing.
 */
using UnityEngine;

public class MovieSkip : MonoBehaviour 
{
	MeshRenderer mrenderer;

	void Start () 
	{
		mrenderer = GetComponent<MeshRenderer>();

		((MovieTexture)mrenderer.material.mainTexture).Play();
		
		AudioClip ac = ((MovieTexture)mrenderer.material.mainTexture).audioClip;
		AudioSource ads = gameObject.AddComponent<AudioSource>();
		ads.clip = ac;

		ads.Play();
	}

	void Update () 
	{
		if (Input.anyKeyDown)
		{
			Application.LoadLevel(1);
		}
	
		if (!((MovieTexture)mrenderer.material.mainTexture).isPlaying)
		{
			Application.LoadLevel(1);
		}
	}
}
