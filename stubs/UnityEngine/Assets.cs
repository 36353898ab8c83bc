// Stand-in for the Unity engine: resources as blank placeholders, the application's level loads and
// opened addresses recorded, PlayerPrefs kept in a file, Debug on the console, and the rendering
// types as plain state (nothing is drawn).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Resources
	{
		static readonly Dictionary<string, GameObject> loaded = new Dictionary<string, GameObject>();

		/// <summary>
		/// A blank GameObject named after the path's last part, kept out of the scene; no art or
		/// prefab content exists here.
		/// </summary>
		public static Object Load(string path)
		{
			GameObject asset;
			if (!loaded.TryGetValue(path, out asset))
			{
				asset = new GameObject(path.Substring(path.LastIndexOf('/') + 1), true);
				loaded[path] = asset;
			}
			return asset;
		}

		public static void UnloadUnusedAssets()
		{
		}

		internal static void Reset()
		{
			loaded.Clear();
		}
	}

	public static class Application
	{
		/// <summary>
		/// The names of the levels asked for, in order; no scene is loaded.
		/// </summary>
		public static readonly List<string> loadedLevels = new List<string>();

		/// <summary>
		/// The addresses asked to open, in order.
		/// </summary>
		public static readonly List<string> openedURLs = new List<string>();

		public static int targetFrameRate;

		public static void LoadLevel(string name)
		{
			loadedLevels.Add(name);
		}

		public static void OpenURL(string url)
		{
			openedURLs.Add(url);
		}
	}

	/// <summary>
	/// Keys kept in memory and written to a text file on Save, read back from it on first use.
	/// </summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;
		static string file = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "unity3d", "PlayerPrefs.txt");

		/// <summary>
		/// The file the keys are kept in; setting it reads the keys back from the new file.
		/// </summary>
		public static string path
		{
			get { return file; }
			set
			{
				file = value;
				values = null;
			}
		}

		static Dictionary<string, string> Values
		{
			get
			{
				if (values == null)
				{
					values = new Dictionary<string, string>();
					if (File.Exists(file))
					{
						foreach (string line in File.ReadAllLines(file).Where(l => l.Contains('=')))
						{
							values[line.Substring(0, line.IndexOf('='))] = line.Substring(line.IndexOf('=') + 1);
						}
					}
				}
				return values;
			}
		}

		public static bool HasKey(string key)
		{
			return Values.ContainsKey(key);
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			return HasKey(key) ? int.Parse(Values[key], CultureInfo.InvariantCulture) : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			Values[key] = value.ToString(CultureInfo.InvariantCulture);
		}

		public static void DeleteAll()
		{
			Values.Clear();
		}

		public static void Save()
		{
			Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(file)));
			File.WriteAllLines(file, Values.Select(v => v.Key + "=" + v.Value));
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		public static void LogError(object message)
		{
			Console.WriteLine(message);
		}
	}

	public class Texture : Object
	{
	}

	public class Sprite : Object
	{
	}

	public class Material : Object
	{
		public Texture mainTexture;
		public Vector2 mainTextureOffset;

		public Material()
		{
		}

		public Material(Material source)
		{
			name = source.name;
			mainTexture = source.mainTexture;
			mainTextureOffset = source.mainTextureOffset;
		}
	}

	public class Renderer : Behaviour
	{
		Material instance;

		public Material sharedMaterial { get; set; } = new Material();

		/// <summary>
		/// This renderer's own copy of the shared material, made on first use.
		/// </summary>
		public Material material
		{
			get
			{
				if (instance == null)
				{
					instance = new Material(sharedMaterial);
					sharedMaterial = instance;
				}
				return instance;
			}
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class Camera : Behaviour
	{
		public Color backgroundColor;

		/// <summary>
		/// The first enabled camera tagged MainCamera.
		/// </summary>
		public static Camera main
		{
			get { return GameObject.FindGameObjectsWithTag("MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled); }
		}
	}

	public static class RenderSettings
	{
		public static bool fog;
		public static Color fogColor;
		public static float fogDensity;
		public static Material skybox;
	}
}
