// Stand-in for the Unity engine: the frame loop, scene loading, time, keys, logging and resources,
// with only the members that this project's scripts, its example host and its tests call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
	/// <summary>
	/// The host's side of the engine: it hands in the scene builders by build index and runs the
	/// frames.
	/// </summary>
	public static class Engine
	{
		public static Action[] scenes;

		internal static readonly List<GameObject> _objects = new List<GameObject>();
		internal static readonly List<Component> _components = new List<Component>();
		internal static readonly List<(int index, bool additive)> _loads = new List<(int index, bool additive)>();

		/// <summary>
		/// Runs one frame of the given length with the given keys pressed: Start on each component
		/// not yet started, then Update on each, in the order they were added; then the scene loads
		/// asked for.
		/// </summary>
		public static void RunFrame(float deltaTime, params KeyCode[] keys)
		{
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			Input._keys = keys;

			Component next;
			while ((next = _components.Find(component => !component._started && component.gameObject.activeInHierarchy)) != null)
			{
				next._started = true;
				Call(next, "Start");
			}

			foreach (Component component in _components.ToArray())
			{
				if (component._started && !component._destroyed && component.gameObject.activeInHierarchy)
				{
					Call(component, "Update");
				}
			}

			(int index, bool additive)[] loads = _loads.ToArray();
			_loads.Clear();
			foreach ((int index, bool additive) in loads)
			{
				if (!additive)
				{
					foreach (GameObject go in _objects.FindAll(go => go.transform.parent == null))
					{
						Object.Destroy(go);
					}
				}
				scenes[index]();
			}
		}

		// Calls Awake on the components of this object and its children that are now active in the
		// hierarchy and not yet awake.
		internal static void Wake(GameObject go)
		{
			if (!go.activeInHierarchy)
			{
				return;
			}
			foreach (Component component in go._components.ToArray())
			{
				if (!component._awake)
				{
					component._awake = true;
					Call(component, "Awake");
				}
			}
			foreach (Transform child in go.transform._children.ToArray())
			{
				Wake(child.gameObject);
			}
		}

		static void Call(Component component, string message)
		{
			MethodInfo method = component.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
			if (method != null)
			{
				method.Invoke(component, BindingFlags.DoNotWrapExceptions, null, null, null);
			}
		}
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }

		public static float time { get; internal set; }
	}

	public enum KeyCode
	{
		UpArrow = 273,
		DownArrow = 274
	}

	public static class Input
	{
		internal static KeyCode[] _keys = new KeyCode[0];

		public static bool anyKeyDown
		{
			get
			{
				return _keys.Length > 0;
			}
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return Array.IndexOf(_keys, key) >= 0;
		}
	}

	public static class Debug
	{
		// To standard error, so that the host's standard output stays readable.
		public static void Log(object message)
		{
			Console.Error.WriteLine(message);
		}
	}

	public static class Application
	{
		public static bool isPlaying { get; private set; } = true;

		/// <summary>
		/// At the end of the frame, destroys every live object and builds scene index.
		/// </summary>
		public static void LoadLevel(int index)
		{
			Engine._loads.Add((index, false));
		}

		/// <summary>
		/// At the end of the frame, builds scene index beside the live ones.
		/// </summary>
		public static void LoadLevelAdditive(int index)
		{
			Engine._loads.Add((index, true));
		}

		public static void Quit()
		{
			isPlaying = false;
		}
	}

	public static class Resources
	{
		static readonly Dictionary<string, Object> _loaded = new Dictionary<string, Object>();

		/// <summary>
		/// Every asset of type T under Assets/Resources/path in the working directory, subfolders
		/// included, sorted by path: .wav files (16-bit PCM) load as clips and .png files as
		/// textures. A file loaded again gives the same object.
		/// </summary>
		public static T[] LoadAll<T>(string path) where T : Object
		{
			List<T> assets = new List<T>();
			string folder = Path.Combine("Assets", "Resources", path);
			if (Directory.Exists(folder))
			{
				string[] files = Directory.GetFiles(folder, "*", SearchOption.AllDirectories);
				Array.Sort(files, StringComparer.Ordinal);
				foreach (string file in files)
				{
					if (Load(Path.GetFullPath(file)) is T asset)
					{
						assets.Add(asset);
					}
				}
			}
			return assets.ToArray();
		}

		/// <summary>
		/// Every live component of type T, active or not, in the order they were added.
		/// </summary>
		public static T[] FindObjectsOfTypeAll<T>() where T : Component
		{
			return Engine._components.FindAll(component => component is T).ConvertAll(component => (T)component).ToArray();
		}

		static Object Load(string file)
		{
			Object asset;
			if (!_loaded.TryGetValue(file, out asset))
			{
				string extension = Path.GetExtension(file).ToLowerInvariant();
				asset = extension == ".wav" ? LoadWav(File.ReadAllBytes(file)) : extension == ".png" ? new Texture() : null;
				if (!(asset is null))
				{
					asset.name = Path.GetFileNameWithoutExtension(file);
				}
				_loaded[file] = asset;
			}
			return asset;
		}

		static AudioClip LoadWav(byte[] bytes)
		{
			AudioClip clip = new AudioClip();
			// RIFF chunks follow the 12-byte header, each padded to an even length.
			for (int position = 12; position + 8 <= bytes.Length; )
			{
				string chunk = Encoding.ASCII.GetString(bytes, position, 4);
				int size = BitConverter.ToInt32(bytes, position + 4);
				if (chunk == "fmt ")
				{
					clip.channels = BitConverter.ToInt16(bytes, position + 10);
					clip.frequency = BitConverter.ToInt32(bytes, position + 12);
				}
				else if (chunk == "data")
				{
					float[] data = new float[size / 2];
					for (int i = 0; i < data.Length; i++)
					{
						data[i] = BitConverter.ToInt16(bytes, position + 8 + 2 * i) / 32768f;
					}
					clip.SetData(data, 0);
				}
				position += 8 + size + size % 2;
			}
			return clip;
		}
	}
}
