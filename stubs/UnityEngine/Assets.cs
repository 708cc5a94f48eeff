// Stand-in for the Unity engine's platform and asset side (UnityEngine): Application, Screen, Debug,
// PlayerPrefs (a file under the persistent folder), Resources (files under Assets/Resources), text,
// audio, sprite and texture assets, WWW and asset bundles (zip archives).
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

namespace UnityEngine
{
	public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android, LinuxPlayer, LinuxEditor }
	public enum SystemLanguage { Chinese, English, French, German, Italian, Japanese, Korean, Spanish, ChineseSimplified, ChineseTraditional, Unknown }
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public class Application
	{
		internal static List<string> openedURLs = new List<string>();
		internal static bool quit;
		public static string dataPath { get; internal set; } = "Assets";
		public static string persistentDataPath { get; internal set; } = ".";
		public static string streamingAssetsPath { get { return dataPath + "/StreamingAssets"; } }
		public static string identifier { get { return "com.stickman.crash"; } }
		/// <summary>
		/// Always LinuxPlayer here, whatever the machine, unlike Unity, which reports the platform
		/// the game is running on.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
		public static SystemLanguage systemLanguage { get; internal set; }
		public static NetworkReachability internetReachability { get; internal set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
		public static string loadedLevelName { get; internal set; }
		/// <summary>The addresses opened so far (the host reads them).</summary>
		public static IReadOnlyList<string> OpenedURLs { get { return openedURLs; } }
		public static bool HasQuit { get { return quit; } }
		/// <summary>
		/// Nothing is opened: the address is only recorded for OpenedURLs and logged, where Unity
		/// hands it to the system to open.
		/// </summary>
		public static void OpenURL(string url) { openedURLs.Add(url); Debug.Log("OpenURL " + url); }
		public static void Quit() { quit = true; Debug.Log("Application.Quit"); Host.Quit(); }
	}

	public sealed class Screen
	{
		public static int width { get; internal set; }
		public static int height { get; internal set; }
	}

	public sealed class SystemInfo
	{
		/// <summary>
		/// The same fixed value on every run, unlike Unity, which gives an identifier of the
		/// device.
		/// </summary>
		public static string deviceUniqueIdentifier { get { return "stand-in-device-0001"; } }
	}

	public class Debug
	{
		public static void Log(object message) { Write(Convert.ToString(message)); }
		public static void LogError(object message) { Write("Error: " + message); }
		static void Write(string s) { Host.Log.Add(s); Console.WriteLine(s); }
	}

	public class PlayerPrefs
	{
		static Dictionary<string, string> prefs = new Dictionary<string, string>();
		static string File_ { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }
		internal static void Load()
		{
			prefs = File.Exists(File_) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(File_)) : new Dictionary<string, string>();
		}
		public static int GetInt(string key, int defaultValue = 0) { return prefs.TryGetValue(key, out string v) && v.StartsWith("i:") ? int.Parse(v.Substring(2)) : defaultValue; }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static string GetString(string key, string defaultValue = "") { return prefs.TryGetValue(key, out string v) && v.StartsWith("s:") ? v.Substring(2) : defaultValue; }
		public static void SetInt(string key, int value) { prefs[key] = "i:" + value; }
		public static void SetString(string key, string value) { prefs[key] = "s:" + value; }
		public static bool HasKey(string key) { return prefs.ContainsKey(key); }
		public static void DeleteKey(string key) { prefs.Remove(key); }
		public static void Save()
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllText(File_, JsonSerializer.Serialize(prefs));
		}
	}

	public sealed class Resources
	{
		internal static Dictionary<string, Object> cache = new Dictionary<string, Object>();

		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
		public static Object Load(string path, Type type)
		{
			string dir = Path.Combine(Application.dataPath, "Resources", Path.GetDirectoryName(path) ?? "");
			if (!Directory.Exists(dir)) return null;
			foreach (string file in Directory.GetFiles(dir, Path.GetFileName(path) + ".*").OrderBy(f => f))
			{
				Object o = LoadFile(file, type);
				if (o != null) return o;
			}
			return null;
		}

		public static T[] LoadAll<T>(string path) where T : Object
		{
			string dir = Path.Combine(Application.dataPath, "Resources", path);
			if (!Directory.Exists(dir)) return new T[0];
			return Directory.GetFiles(dir, "*", SearchOption.AllDirectories).OrderBy(f => f).Select(f => LoadFile(f, typeof(T))).OfType<T>().ToArray();
		}

		static Object LoadFile(string file, Type type)
		{
			string key = file + "|" + type.Name;
			if (cache.TryGetValue(key, out Object o)) return o;
			string name = Path.GetFileNameWithoutExtension(file);
			switch (Path.GetExtension(file).ToLowerInvariant())
			{
				case ".xml": case ".txt": case ".json": case ".csv": case ".bytes":
					o = new TextAsset(File.ReadAllText(file)) { name = name }; break;
				case ".wav": o = new AudioClip(File.ReadAllBytes(file)) { name = name }; break;
				case ".png":
					Texture2D tex = Texture2D.FromPNG(File.ReadAllBytes(file));
					tex.name = name;
					o = type.IsAssignableFrom(typeof(Texture2D)) && type != typeof(Object) ? tex : Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));
					o.name = name; break;
				case ".prefab": o = LoadPrefab(file, name); break;
			}
			if (o == null || !type.IsInstanceOfType(o)) return null;
			cache[key] = o;
			return o;
		}

		/// <summary>A prefab layout: one line an object, "path/of/object: Component, Component".</summary>
		static GameObject LoadPrefab(string file, string name)
		{
			Host.loadingAsset = true;
			try
			{
				GameObject root = null;
				foreach (string raw in File.ReadAllLines(file))
				{
					string line = raw.Trim();
					if (line == "" || line.StartsWith("#")) continue;
					string[] parts = line.Split(new[] { ':' }, 2);
					string[] path = parts[0].Trim().Split('/');
					GameObject go;
					if (root == null) go = root = new GameObject(name);
					else
					{
						go = new GameObject(path[path.Length - 1]);
						Transform parent = path.Length == 2 ? root.transform : root.transform.Find(string.Join("/", path, 1, path.Length - 2));
						go.transform.SetParent(parent, false);
					}
					if (parts.Length > 1)
						foreach (string type in parts[1].Split(',').Select(t => t.Trim()).Where(t => t != ""))
							go.AddComponent(FindType(type));
				}
				return root;
			}
			finally { Host.loadingAsset = false; }
		}

		internal static Type FindType(string name)
		{
			return AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => a.GetTypes())
				.First(t => t.Name == name && typeof(Component).IsAssignableFrom(t));
		}
	}

	public class TextAsset : Object
	{
		public TextAsset(string text) { this.text = text; }
		public string text { get; }
	}

	public sealed class AudioClip : Object
	{
		internal AudioClip(byte[] wav)
		{
			// A RIFF header: byte rate at 28, data chunk size at 40 in the plain 44-byte layout.
			int byteRate = wav.Length >= 44 ? BitConverter.ToInt32(wav, 28) : 0;
			int data = wav.Length >= 44 ? BitConverter.ToInt32(wav, 40) : 0;
			length = byteRate > 0 ? (float)data / byteRate : 0;
		}
		public float length { get; }
	}

	public class Texture : Object
	{
		public virtual int width { get; internal set; }
		public virtual int height { get; internal set; }
	}

	public enum TextureFormat { RGB24, RGBA32 }

	public sealed class Texture2D : Texture
	{
		Color[] pixels;
		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, false) { }
		public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
		{
			this.width = width;
			this.height = height;
			pixels = new Color[width * height];
		}

		/// <summary>Reads from the stand-in's screen, which the renderer never draws on: black.</summary>
		public void ReadPixels(Rect source, int destX, int destY)
		{
			for (int y = 0; y < (int)source.height && destY + y < height; y++)
				for (int x = 0; x < (int)source.width && destX + x < width; x++)
					pixels[(destY + y) * width + destX + x] = Color.black;
		}

		/// <summary>
		/// Empty: the pixels live only in the array here, while Unity uploads them to the graphics
		/// card.
		/// </summary>
		public void Apply() { }

		public byte[] EncodeToPNG()
		{
			MemoryStream raw = new MemoryStream();
			for (int y = height - 1; y >= 0; y--)
			{
				raw.WriteByte(0);
				for (int x = 0; x < width; x++)
				{
					Color c = pixels[y * width + x];
					raw.WriteByte((byte)(Mathf.Clamp01(c.r) * 255)); raw.WriteByte((byte)(Mathf.Clamp01(c.g) * 255)); raw.WriteByte((byte)(Mathf.Clamp01(c.b) * 255));
				}
			}
			MemoryStream z = new MemoryStream();
			using (ZLibStream zs = new ZLibStream(z, CompressionLevel.Optimal, true)) raw.WriteTo(zs);
			MemoryStream png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
			byte[] ihdr = new byte[13];
			Put(ihdr, 0, width); Put(ihdr, 4, height);
			// Colour type 2 is RGB without alpha, so the stub drops alpha, whereas Unity's
			// EncodeToPNG keeps the alpha of an RGBA32 texture.
			ihdr[8] = 8; ihdr[9] = 2;
			Chunk(png, "IHDR", ihdr);
			Chunk(png, "IDAT", z.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		internal static Texture2D FromPNG(byte[] png)
		{
			// Only the width and height are read, from IHDR bytes 16 to 23, and the pixels stay
			// zero, unlike Unity, which decodes the image; data shorter than 24 bytes gives a 1 by
			// 1 texture.
			return new Texture2D(png.Length >= 24 ? Get(png, 16) : 1, png.Length >= 24 ? Get(png, 20) : 1);
		}

		static int Get(byte[] b, int i) { return b[i] << 24 | b[i + 1] << 16 | b[i + 2] << 8 | b[i + 3]; }
		static void Put(byte[] b, int i, int v) { b[i] = (byte)(v >> 24); b[i + 1] = (byte)(v >> 16); b[i + 2] = (byte)(v >> 8); b[i + 3] = (byte)v; }

		static void Chunk(Stream s, string type, byte[] data)
		{
			byte[] head = new byte[8];
			Put(head, 0, data.Length);
			Encoding.ASCII.GetBytes(type).CopyTo(head, 4);
			s.Write(head);
			s.Write(data);
			byte[] crc = new byte[4];
			Put(crc, 0, (int)Crc(head.Skip(4).Concat(data)));
			s.Write(crc);
		}

		static uint Crc(IEnumerable<byte> bytes)
		{
			uint c = 0xffffffff;
			foreach (byte b in bytes)
			{
				c ^= b;
				for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xedb88320 ^ (c >> 1) : c >> 1;
			}
			return c ^ 0xffffffff;
		}
	}

	public sealed class Sprite : Object
	{
		public Rect rect { get; private set; }
		/// <summary>
		/// The texture and pivot are dropped and only rect is kept, whereas a Unity sprite also
		/// holds its texture and pivot.
		/// </summary>
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { rect = rect }; }
	}

	/// <summary>
	/// Fetches file://, jar:file://archive!/entry (read as the file archive/entry) and http(s) addresses.
	/// LoadFromCacheOrDownload keeps what it fetched under the persistent folder, by the url's file name and the version.
	/// </summary>
	public class WWW
	{
		static readonly HttpClient http = new HttpClient();
		Task<byte[]> task;
		public WWW(string url)
		{
			this.url = url;
			// Non-http addresses are read in full inside the constructor, so isDone is already
			// true when it returns, whereas Unity loads them in the background.
			if (url.StartsWith("http")) task = http.GetByteArrayAsync(url);
			else
			{
				string path = url.StartsWith("jar:file://") ? url.Substring(11).Replace("!/", "/") : url.StartsWith("file://") ? url.Substring(7) : url;
				try { task = Task.FromResult(File.ReadAllBytes(path)); }
				catch (Exception e) { task = Task.FromException<byte[]>(e); }
			}
		}
		public static WWW LoadFromCacheOrDownload(string url, int version)
		{
			string cached = Path.Combine(Application.persistentDataPath, "Cache", Path.GetFileName(url) + "." + version);
			if (File.Exists(cached)) return new WWW(cached);
			WWW www = new WWW(url);
			www.task = Keep(www.task, cached);
			return www;
		}
		static async Task<byte[]> Keep(Task<byte[]> fetch, string file)
		{
			byte[] bytes = await fetch;
			Directory.CreateDirectory(Path.GetDirectoryName(file));
			File.WriteAllBytes(file, bytes);
			return bytes;
		}
		public string url { get; }
		public bool isDone { get { return task.IsCompleted; } }
		public string error { get { return task.IsFaulted ? task.Exception.InnerException.Message : null; } }
		public byte[] bytes { get { return task.IsCompletedSuccessfully ? task.Result : null; } }
		public AssetBundle assetBundle { get { return bytes == null ? null : new AssetBundle(bytes); } }
	}

	/// <summary>An asset bundle is a zip archive whose entry names are the asset paths; entries load as TextAsset.</summary>
	public class AssetBundle : Object
	{
		readonly Dictionary<string, string> entries = new Dictionary<string, string>();
		internal AssetBundle(byte[] zip)
		{
			using (ZipArchive a = new ZipArchive(new MemoryStream(zip)))
				foreach (ZipArchiveEntry e in a.Entries)
					using (StreamReader r = new StreamReader(e.Open())) entries[e.FullName.ToLowerInvariant()] = r.ReadToEnd();
		}
		public string[] GetAllAssetNames() { return entries.Keys.ToArray(); }
		public Object LoadAsset(string name)
		{
			string n = name.ToLowerInvariant();
			foreach (var e in entries)
				if (e.Key == n || Path.GetFileNameWithoutExtension(e.Key) == n || Path.GetFileName(e.Key) == n)
					return new TextAsset(e.Value) { name = Path.GetFileNameWithoutExtension(e.Key) };
			return null;
		}
		/// <summary>
		/// Does nothing here, whereas Unity releases the bundle's data and, given true, also the
		/// assets loaded from it.
		/// </summary>
		public void Unload(bool unloadAllLoadedObjects) { }
	}
}
