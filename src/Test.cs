/*
 * Replaces each AudioSource clip on this object with a new clip. The new clip is built from
 * samples starting at offset 1000, read into a buffer 16000 shorter than the original sample
 * count, and both counts are logged.
 */
using UnityEngine;

public class Test : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
		AudioSource[] audioSources = GetComponents<AudioSource>();

		for (int i = 0; i < audioSources.Length; i ++)
		{
			AudioClip ac = audioSources[i].clip;
			Debug.Log("Samples before: " + ac.samples);
			float[] data = new float[ac.samples - 1000 - 15000];

			AudioClip newClip = AudioClip.Create(ac.name, data.Length / ac.channels, ac.channels, ac.frequency, false);

			ac.GetData(data, 1000);
			newClip.SetData(data, 0);

			audioSources[i].clip = newClip;
			Debug.Log("Samples after: " + newClip.samples);
		}


	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
