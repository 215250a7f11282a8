using UnityEngine;

/// <summary>
/// Removes its own game object once the particle system has no live particles left, so one-shot
/// bursts clean themselves up.
/// </summary>
public class DestroyWhenEmpty : MonoBehaviour 
{
	ParticleSystem _system;

	// Use this for initialization
	void Start () 
	{
		_system = GetComponent<ParticleSystem>();
	}

	// Update is called once per frame
	void Update () 
	{
		if (_system != null)
		{
			if (_system.particleCount == 0)
			{
				Destroy(gameObject);
			}
		}
	}
}
