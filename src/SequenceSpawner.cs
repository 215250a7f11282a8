/*
 * Builds the disk of segments at Start and supplies random clips and matching textures. Each ring
 * i fills a full circle with segments spaced by sequenceAngle[i]. Each segment gets a random clip
 * from the NewSong resources, a copy of sequenceMat textured by clip name, a mesh collider for the
 * cursor ray, and registration with GameController. GameController then rotates the disk and calls
 * GenerateClip and GetTexture to re-roll segments.
 */
using UnityEngine;

public class SequenceSpawner : MonoBehaviour 
{
	public float ringCount;

	public Mesh[] sequenceMesh;
	public float[] sequenceAngle;
	public float[] sequenceAngleOffset;

	public Material sequenceMat;

	float gapWidth = 1f;

	Transform _disk;

	public Transform disk
	{
		get
		{
			return _disk;
		}
	}


	// Use this for initialization
	void Start () 
	{
		GenerateCorrectSequences();
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	Color GetColor(MusicStyle ms)
	{
		Color c = Color.white;

		switch(ms)
		{
		case MusicStyle.Rock:
			c = Color.red;
			break;
		case MusicStyle.Classical:
			c = Color.green;
			break;
		case MusicStyle.Jazz:
			c = Color.blue;
			break;
		}

		return c;
	}

	public void GenerateCorrectSequences()
	{	
		GameObject go = new GameObject("disk");

		_disk = go.GetComponent<Transform>();
		
		// ringCount must not exceed the lengths of sequenceMesh and sequenceAngle, and
		// GameController's Awake must already have run for AddSequence to work.
		for (int i = 0; i < ringCount; i ++)
		{
			GenerateRing(i);	
		}

		_disk.Rotate(Vector3.up, 180);
		_disk.position = new Vector3(6.5f, -4.5f, 0);
		_disk.localScale = Vector3.one * 2.5f;
	}

	void GenerateRing(int i)
	{
		float rotOffset = 0;
		float count = 0;
		// Segments are added until the angle reaches 360; for example, a step of 45 gives 8
		// segments at 0, 45 … 315. The step must be positive for the loop to end.
		while (count < 360)
		{
			GameObject seq = new GameObject("Sequence");

			MusicSequence ms = seq.AddComponent<MusicSequence>();
		
			ms.clip = GenerateClip();

			Transform trans = seq.GetComponent<Transform>();
			trans.Rotate(Vector3.forward, count + rotOffset);

			MeshRenderer mRenderer = seq.AddComponent<MeshRenderer>();
			MeshFilter mFilter = seq.AddComponent<MeshFilter>();
			mFilter.mesh = sequenceMesh[i];


			mRenderer.material = sequenceMat;	
			mRenderer.material.mainTexture = GetTexture(ms);
			MeshCollider collider = seq.AddComponent<MeshCollider>();
			collider.sharedMesh = sequenceMesh[i];

			GameController.instance.AddSequence(ms);

			trans.SetParent(_disk);

			Transform t = GameObject.Find("DiskBackground").GetComponent<Transform>();
			t.localPosition = new Vector3(0, 0, -0.1f);
			t.localRotation = Quaternion.Euler(new Vector3(0, 180, 0));
			t.localScale = new Vector3(8.5f, 8.5f, 1f);

			t.SetParent(_disk);

			count += sequenceAngle[i];


		}
	}

	public AudioClip GenerateClip()
	{
		AudioClip[] clips = Resources.LoadAll<AudioClip>("NewSong");

		int index = Random.Range(0, clips.Length);

		return clips[index];
	}

	public Texture GetTexture(MusicSequence ms)
	{
		Texture[] textures = Resources.LoadAll<Texture>("NewSong");

		for (int i = 0; i < textures.Length; i ++)
		{
			
			// The texture is matched to the clip by name; null is returned when no texture shares
			// that name.
			if (textures[i].name == ms.clip.name)
			{			
				return textures[i];
			}
		}

		return null;
	}
}
