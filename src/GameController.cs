/*
 * Runs the game loop around a rotating disk of segments and four looping music tracks. Each frame
 * a ray from the lane cursor picks the segment under it. If that segment's clip is one of the four
 * active clips, that track becomes audible and its timer fills; a wrong clip turns on noise and
 * doubles how fast the other timers fall. A timer held to 2 seconds locks its track for 8 seconds,
 * spawns particles, adds score and lights matching segments. Segments reaching eight lower rays
 * get new clips, and once every slider is zero after a grace time the game ends.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public enum MusicStyle
{
	Rock,
	Jazz,
	Classical,
	Count
}

public class GameController : MonoBehaviour 
{
	static GameController _instance;

	float _sequenceSpeed = 90;
	/// <summary>
	/// Seconds after load before the all-empty check in Update can end the game.
	/// </summary>
	float _immunityTime = 2.5f;

	MusicStyle _activeStyle;
	private List<MusicSequence> sequences;

	public ParticleSystem _particleSystem;

	AudioClip[] _activeClips;

	AudioSource[] _audioSources;

	bool[] _activatedClips;
	/// <summary>
	/// Seconds of fill per track; reaching 2 completes the track, and the slider shows the fill as
	/// a fraction of 2.
	/// </summary>
	float[] _clipTime;
	/// <summary>
	/// Seconds left in each track's 8-second lock after completion; while this is above zero the
	/// fill timer is frozen.
	/// </summary>
	float[] _clipOvertime;

	Slider[] _trackSliders;

	public AudioClip noise;
	private AudioSource noiseSource;

	int currentScore;

	public Transform cursor;

	float gatheringTime = 1f;
	float currGatheringTime = 0;

	public SequenceSpawner spawner;

	public bool pause;
	bool bLose;
	public GameObject loseMessage;

	public static GameController instance
	{
		get
		{
			return _instance;
		}
	}

	public MusicStyle activeStyle
	{
		get
		{
			return _activeStyle;
		}
	}

	public float sequenceSpeed
	{
		get
		{
			return _sequenceSpeed;
		}
	}

	public AudioClip[] activeClips
	{
		get
		{
			return _activeClips;
		}
	}

	public float[] clipTime
	{
		get
		{
			return _clipTime;
		}
	}



	void Awake()
	{
		if (_instance != null)
		{
			Destroy(this);
			return;
		}
		_instance = this;
		sequences = new List<MusicSequence>();
		_sequenceSpeed = 180;
	}

	// Use this for initialization
	void Start () 
	{
		currentScore = 0;

		_trackSliders = new Slider[4];

		for (int i = 0; i < _trackSliders.Length; i ++)
		{
			_trackSliders[i] = GameObject.Find("Track" + i).GetComponent<Slider>();
		}

		_audioSources = new AudioSource[4];
		for (int i = 0; i < 4; i++)
		{
			_audioSources[i] = gameObject.AddComponent<AudioSource>();
			_audioSources[i].playOnAwake = true;
			_audioSources[i].loop = true;
		}

		_sequenceSpeed = 10;



		// NewStyle assigns clips to the sources made above and replaces _clipTime, so it must run
		// after them and before the loop that sets each timer to 1.75.
		NewStyle();



		// All four sources start in the same frame at zero volume, so Update only has to change
		// volume.
		for (int i = 0; i < 4; i++)
		{
			_audioSources[i].Play();
			_audioSources[i].volume = 0f;
		}
		_activatedClips = new bool[4];
		_clipOvertime = new float[4];
		for (int i = 0; i < _clipTime.Length; i ++)
		{
			_clipTime[i] = 1.75f;
		}

		noiseSource = gameObject.AddComponent<AudioSource>();
		noiseSource.clip = noise;
		noiseSource.loop = true;
		noiseSource.playOnAwake = true;
		noiseSource.Play();
		noiseSource.volume = 0f;
	}

	// Update is called once per frame
	void Update () 
	{
	if (!pause && !bLose)
	{
		// Lanes 0 to 7 map to cursor heights -1.5 to 5.5.
		cursor.position = new Vector3(7, -1.5f + PlayerInput.instance.lane, -1);
		float speedMult = 1;
		// Update music
		for (int i = 0; i < 4; i++)
		{
			_activatedClips[i] = false;
		}

		spawner.disk.Rotate(Vector3.forward, (sequenceSpeed) * Time.deltaTime);


		Ray r = new Ray(cursor.position, Vector3.forward);
		RaycastHit hit;


		if (Physics.Raycast(r, out hit))
		{
			MusicSequence ms = hit.collider.GetComponent<MusicSequence>();

			if (ms != null)
			{
				bool bad = true;

				noiseSource.volume = 0;
				for (int i = 0; i < 4; i++)
				{


					if (ms.clip == _activeClips[i])
					{
						_activatedClips[i] = true;
						bad = false;
						break;
					}
				}

				if (bad)
				{
					noiseSource.volume = 1;
					Debug.Log("Red");
					// Doubles both the lock countdown and the fill decay below; for example, a
					// track at 1.75 empties in 0.875 s instead of 1.75 s.
					speedMult = 2;
				}
			}
		}


		for (int i = 0; i < _clipOvertime.Length; i ++)
		{
			if (_clipOvertime[i] > 0)
			{
				_clipOvertime[i] -= Time.deltaTime * speedMult;

				// The lock has just run out, so segments carrying this track's clip go back to
				// grey.
				if (_clipOvertime[i] <= 0)
				{
					Lightdown(_audioSources[i].clip);
				}
			}

			if (_activatedClips[i] && _clipOvertime[i] <= 0)
			{
				Debug.Log("Activated");
				_audioSources[i].volume = 1;

				_clipTime[i] += Time.deltaTime;

				if (_clipTime[i] >= 2)
				{	
					Instantiate(_particleSystem, new Vector3(-8.4f + i * 1.1f, -0.6f, -2.9f), Quaternion.LookRotation(Vector3.up));
					_clipOvertime[i] = 8f;
					_clipTime[i] = 0;
					Lightup(_audioSources[i].clip);
					AddScore();
				}	
			}
			else if (!_activatedClips[i] && _clipOvertime[i] <= 0)
			{
				// The track stays audible while this decays; its volume is cut only when the timer
				// passes below zero.
				_clipTime[i] -= Time.deltaTime * speedMult;

				// Clamp our timer
				if (_clipTime[i] < 0)
				{
					_audioSources[i].volume = 0;
					_clipTime[i] = 0;
				}
			}

			if (_clipOvertime[i] > 0)
			{
				_trackSliders[i].value = _clipOvertime[i] / 8f;
			}
			else 
			{
				_trackSliders[i].value = _clipTime[i] / 2f;
			}
		}


		// Eight rays at heights -7.5 to -14.5 find the segments in that band and re-roll their
		// clips.
		for (int i = 0; i < 8; i ++)
		{
			r = new Ray(new Vector3(7, -7.5f - i, -1), Vector3.forward);
			
			
			if (Physics.Raycast(r, out hit))
			{
				MusicSequence ms = hit.collider.GetComponent<MusicSequence>();
				
				if (ms != null)
				{
					Regenerate(ms);
				}
			}
		}



		_immunityTime -= Time.deltaTime;

		if (_immunityTime < 0)
		{
			float trackTime = 0;
			for (int i = 0; i < 4; i ++)
			{
				trackTime += _trackSliders[i].value;
			}

			// Sliders start at 0.875 each (1.75 / 2), so the sum reaches zero only when no track
			// is filling or locked.
			if (trackTime == 0)
			{
				Debug.Log("Lose");
				bLose = true;
				loseMessage.SetActive(true);
				Text t = loseMessage.GetComponentInChildren<Text>();
				t.text = "Game Over\nYour Score:\n" + currentScore;
				noiseSource.volume = 0;

			}
		}
		
	}
	}

	void AddScore()
	{
		currentScore += 5;
		GameObject.Find("Score").GetComponent<Text>().text = "Score: " + currentScore;
	}

	void DoubleScore()
	{
		currentScore *= 2;
		GameObject.Find("Score").GetComponent<Text>().text = "Score: " + currentScore;
	}

	void Regenerate(MusicSequence ms)
	{
		// Picks a new random clip and its texture, then tints the segment white only if the clip
		// belongs to an active track still in its lock, and grey otherwise.
		ms.clip = spawner.GenerateClip();
		ms.meshRenderer.material.mainTexture = spawner.GetTexture(ms);

		int index = -1;
		for (int i = 0; i < _activeClips.Length; i++)
		{
			if (_activeClips[i] == ms.clip)
			{
				index = i;
				break;
			}
		}

		if (index != -1)
		{
			// We found a match
			if (_clipOvertime[index] > 0)
			{
				SingleLightup(ms);
			}
			else 
			{
				SingleLightdown(ms);
			}
		}
		else 
		{
			SingleLightdown(ms);
		}
	}

	void Lightup(AudioClip clip)
	{
		for (int i = 0; i < sequences.Count; i ++)
		{
			if (sequences[i].clip == clip)
			{
				SingleLightup(sequences[i]);
			}
		}
	}

	void SingleLightup(MusicSequence ms)
	{
		Debug.Log("Lightning it up!");
		ms.meshRenderer.material.SetColor("_TintColor", Color.white);
	}

	void Lightdown(AudioClip clip)
	{
		for (int i = 0; i < sequences.Count; i ++)
		{
			if (sequences[i].clip == clip)
			{
				SingleLightdown(sequences[i]);
			}
		}
	}

	void SingleLightdown(MusicSequence ms)
	{
		ms.meshRenderer.material.SetColor("_TintColor", new Color(0.4f, 0.4f, 0.4f, 1f));
	}

	public void AddSequence(MusicSequence seq)
	{
		sequences.Add(seq);
	}

	public List<MusicSequence> SequenceList()
	{
		return sequences;
	}

	void NewStyle()
	{
		// Takes the first four clips in the folder, so at least four must be there.
		_activeClips = new AudioClip[4];
		AudioClip[] goodClips = Resources.LoadAll<AudioClip>("NewSong/good");
		int index = Random.Range(0, goodClips.Length);
		for (int j = 0; j < _activeClips.Length; j ++)
		{
			_activeClips[j] = goodClips[j];
			_audioSources[j].clip = _activeClips[j];
		}


		_clipTime = new float[4];
	}

	public AudioClip GetRandomClip(MusicStyle ms)
	{
		AudioClip[] clips = Resources.LoadAll<AudioClip>(ms.ToString());
		int i = Random.Range(0, clips.Length);
		return clips[i];
	}
}
