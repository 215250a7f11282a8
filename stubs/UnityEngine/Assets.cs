// Stand-in for the Unity engine: clips, textures, materials, meshes and the components that use
// them, with only the members that this project's scripts, its example host and its tests call.
// Nothing is drawn and no sound is played: a renderer and an audio device are not rebuilt.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		float[] _data = new float[0];

		// Scripts make clips through Create.
		internal AudioClip()
		{
		}

		public int channels { get; internal set; } = 1;

		public int frequency { get; internal set; }

		public int samples
		{
			get
			{
				return _data.Length / channels;
			}
		}

		/// <summary>
		/// A silent clip of lengthSamples samples in each channel.
		/// </summary>
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			AudioClip clip = new AudioClip();
			clip.name = name;
			clip.channels = channels;
			clip.frequency = frequency;
			clip._data = new float[lengthSamples * channels];
			return clip;
		}

		/// <summary>
		/// Copies samples from offsetSamples on into data, as far as either reaches.
		/// </summary>
		public bool GetData(float[] data, int offsetSamples)
		{
			int offset = offsetSamples * channels;
			Array.Copy(_data, offset, data, 0, Math.Min(data.Length, _data.Length - offset));
			return true;
		}

		/// <summary>
		/// Writes data from offsetSamples on, growing the clip as far as the data reaches.
		/// </summary>
		public bool SetData(float[] data, int offsetSamples)
		{
			int offset = offsetSamples * channels;
			if (offset + data.Length > _data.Length)
			{
				Array.Resize(ref _data, offset + data.Length);
			}
			data.CopyTo(_data, offset);
			return true;
		}
	}

	public class AudioSource : Component
	{
		public AudioClip clip;
		public float volume = 1;
		public bool loop;
		public bool playOnAwake = true;

		public void Play()
		{
		}
	}

	public class Texture : Object
	{
	}

	public class RenderTexture : Texture
	{
		public int width;
		public int height;

		public RenderTexture(int width, int height, int depth)
		{
			this.width = width;
			this.height = height;
		}
	}

	public class MovieTexture : Texture
	{
		public AudioClip audioClip;
		public float duration;

		float _playStart = float.NegativeInfinity;

		public bool isPlaying
		{
			get
			{
				return Time.time - _playStart < duration;
			}
		}

		public void Play()
		{
			_playStart = Time.time;
		}
	}

	public class Material : Object
	{
		public Texture mainTexture;

		Dictionary<string, Color> _colors = new Dictionary<string, Color>();

		public Material()
		{
		}

		public Material(Material source)
		{
			name = source.name;
			mainTexture = source.mainTexture;
			_colors = new Dictionary<string, Color>(source._colors);
		}

		public void SetColor(string name, Color color)
		{
			_colors[name] = color;
		}

		public Color GetColor(string name)
		{
			Color color;
			_colors.TryGetValue(name, out color);
			return color;
		}
	}

	public class Mesh : Object
	{
		public Vector3[] vertices;
		public int[] triangles;
	}

	public class MeshFilter : Component
	{
		public Mesh mesh;
	}

	public class MeshRenderer : Component
	{
		Material _material;
		bool _ownMaterial;

		/// <summary>
		/// Setting it shares the given material; reading it gives this renderer its own copy the
		/// first time.
		/// </summary>
		public Material material
		{
			get
			{
				if (!_ownMaterial && _material != null)
				{
					_material = new Material(_material);
					_ownMaterial = true;
				}
				return _material;
			}
			set
			{
				_material = value;
				_ownMaterial = false;
			}
		}
	}

	public class Collider : Component
	{
	}

	public class MeshCollider : Collider
	{
		public Mesh sharedMesh;
	}

	/// <summary>
	/// A single burst that lives startLifetime seconds from when the system starts.
	/// </summary>
	public class ParticleSystem : Component
	{
		public float startLifetime = 5;
		public int maxParticles = 1000;

		float _startTime = float.NegativeInfinity;

		public int particleCount
		{
			get
			{
				return Time.time - _startTime < startLifetime ? maxParticles : 0;
			}
		}

		void Start()
		{
			_startTime = Time.time;
		}
	}

	public class LineRenderer : Component
	{
		public bool useWorldSpace = true;

		Vector3[] _positions = new Vector3[0];

		public int positionCount
		{
			get
			{
				return _positions.Length;
			}
		}

		public void SetWidth(float start, float end)
		{
		}

		public void SetVertexCount(int count)
		{
			Array.Resize(ref _positions, count);
		}

		public void SetPositions(Vector3[] positions)
		{
			Array.Copy(positions, _positions, Math.Min(positions.Length, _positions.Length));
		}

		public Vector3 GetPosition(int index)
		{
			return _positions[index];
		}
	}

	public class Camera : Component
	{
		public bool enabled = true;
		public bool orthographic;
		public RenderTexture targetTexture;

		public void Render()
		{
		}
	}
}
