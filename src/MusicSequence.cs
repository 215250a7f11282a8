/*
 * Holds a disk segment's clip, style and tagged flag, and caches its MeshRenderer in Start, so
 * meshRenderer stays null until that Start has run.
 */
using UnityEngine;

public class MusicSequence : MonoBehaviour 
{
	AudioClip _clip;
	MusicStyle _style;

	bool _tagged;

	MeshRenderer _meshRenderer;

	public AudioClip clip
	{
		get
		{
			return _clip;
		}
		set
		{
			_clip = value;
		}
	}

	public MusicStyle style
	{
		get
		{
			return _style;
		}
		set
		{
			_style = value;
		}
	}

	public bool tagged
	{
		get
		{
			return _tagged;
		}
	}

	public MeshRenderer meshRenderer
	{
		get
		{
			return _meshRenderer;
		}
	}

	void Start()
	{
		_meshRenderer = GetComponent<MeshRenderer>();
	}

	public void Tag()
	{
		_tagged = true;
	}
}
