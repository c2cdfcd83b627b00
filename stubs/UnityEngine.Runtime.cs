// Stand-in for the Unity engine's runtime services (not the project's code): logging, simulated
// time, the host's input, screen, application, Resources, PlayerPrefs in a real file and scene
// loading, with only the members that src/ and the example call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine("[Warning] " + message); }
		public static void LogError(object message) { Console.WriteLine("[Error] " + message); }
		public static void LogException(Exception exception) { Console.WriteLine("[Exception] " + exception); }
	}

	/// <summary>Simulated time: each frame lasts 1 / Application.targetFrameRate seconds (30 when unset).</summary>
	public static class Time
	{
		public static float deltaTime { get; private set; }
		public static float time { get; private set; }
		/// <summary>
		/// realtimeSinceStartup returns the simulated time in this stub, unlike Unity, where it
		/// follows the real clock whatever the frame timing.
		/// </summary>
		public static float realtimeSinceStartup { get { return time; } }
		public static int frameCount { get; private set; }

		internal static void Reset()
		{
			deltaTime = 0f;
			time = 0f;
			frameCount = 0;
		}

		internal static void Advance()
		{
			deltaTime = 1f / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 30);
			time += deltaTime;
			frameCount++;
		}
	}

	public enum KeyCode
	{
		Escape = 27,
	}

	/// <summary>Mouse and keys as the host set them for the current frame.</summary>
	public static class Input
	{
		internal static HashSet<int> s_setMouseUp = new HashSet<int>();
		internal static HashSet<KeyCode> s_setKeyUp = new HashSet<KeyCode>();

		public static Vector3 mousePosition { get; internal set; }

		// The host only releases buttons (a tap); holding goes through the event system.
		public static bool GetMouseButton(int button) { return false; }
		public static bool GetMouseButtonUp(int button) { return s_setMouseUp.Contains(button); }
		public static bool GetKeyUp(KeyCode key) { return s_setKeyUp.Contains(key); }

		internal static void EndFrame()
		{
			s_setMouseUp.Clear();
			s_setKeyUp.Clear();
		}
	}

	public static class Screen
	{
		/// <summary>
		/// The screen is fixed at 720 by 1280 pixels in this stub, unlike Unity, which reports the
		/// actual window or display size.
		/// </summary>
		public static int width { get { return 720; } }
		public static int height { get { return 1280; } }
		public static bool fullScreen { get; set; }
	}

	public enum RuntimePlatform
	{
		LinuxPlayer = 13,
	}

	public static class Application
	{
		public static string productName { get { return "Puzzle"; } }
		public static string bundleIdentifier { get { return "com.example.puzzle"; } }
		public static string temporaryCachePath { get; internal set; } = Path.GetTempPath();
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
		public static int targetFrameRate { get; set; } = -1;

		public static void OpenURL(string url)
		{
			// Only logs the URL in this stub, unlike Unity, which hands it to the system to open.
			Debug.Log("[OpenURL] " + url);
		}

		/// <summary>Ends the run; PlayerPrefs are written as the player does on quitting.</summary>
		public static void Quit()
		{
			Debug.Log("[Quit]");
			PlayerPrefs.Save();
			EngineHost.IsQuit = true;
		}
	}

	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject
		{
			return Activator.CreateInstance<T>();
		}
	}

	/// <summary>Reads the output's Resources folder: a ScriptableObject from JSON, an AudioClip where a file exists.</summary>
	public static class Resources
	{
		private static readonly JsonSerializerOptions s_options = new JsonSerializerOptions { IncludeFields = true };

		public static T Load<T>(string path) where T : Object
		{
			string strBase = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			T asset = null;
			if (typeof(ScriptableObject).IsAssignableFrom(typeof(T)))
			{
				if (File.Exists(strBase + ".json"))
				{
					asset = (T)JsonSerializer.Deserialize(File.ReadAllText(strBase + ".json"), typeof(T), s_options);
				}
			}
			else if (typeof(T) == typeof(AudioClip))
			{
				string strDir = Path.GetDirectoryName(strBase);
				if (Directory.Exists(strDir) && Directory.GetFiles(strDir, Path.GetFileName(strBase) + ".*").Length > 0)
				{
					asset = (T)(Object)new AudioClip();
				}
			}
			if (asset != null) { asset.name = Path.GetFileName(path); }
			return asset;
		}

		/// <summary>
		/// Does nothing in this stub, unlike Unity, which frees the loaded assets that nothing
		/// references any more.
		/// </summary>
		public static void UnloadUnusedAssets() { }
	}

	/// <summary>Kept in memory and written to PlayerPrefs.json in the host's folder on Save.</summary>
	public static class PlayerPrefs
	{
		private static string s_strPath;
		private static Dictionary<string, JsonElement> s_dic = new Dictionary<string, JsonElement>();

		internal static void Open(string strFolder)
		{
			Directory.CreateDirectory(strFolder);
			s_strPath = Path.Combine(strFolder, "PlayerPrefs.json");
			s_dic = File.Exists(s_strPath)
				? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(s_strPath))
				: new Dictionary<string, JsonElement>();
		}

		public static bool HasKey(string key) { return s_dic.ContainsKey(key); }

		public static int GetInt(string key, int defaultValue = 0)
		{
			JsonElement e;
			return s_dic.TryGetValue(key, out e) && e.ValueKind == JsonValueKind.Number ? e.GetInt32() : defaultValue;
		}

		public static string GetString(string key, string defaultValue = "")
		{
			JsonElement e;
			return s_dic.TryGetValue(key, out e) && e.ValueKind == JsonValueKind.String ? e.GetString() : defaultValue;
		}

		public static void SetInt(string key, int value) { s_dic[key] = JsonSerializer.SerializeToElement(value); }
		public static void SetString(string key, string value) { s_dic[key] = JsonSerializer.SerializeToElement(value); }
		public static void DeleteAll() { s_dic.Clear(); }

		public static void Save()
		{
			if (s_strPath != null) { File.WriteAllText(s_strPath, JsonSerializer.Serialize(s_dic)); }
		}
	}

	public class AudioClip : Object { }

	/// <summary>Sound output is not rebuilt: the source only keeps its state.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public float pitch { get; set; } = 1f;
		public bool mute { get; set; }
		public bool loop { get; set; }
		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = clip != null; }
		public void Stop() { isPlaying = false; }
	}

	/// <summary>Parameters only; there is no state machine.</summary>
	public class Animator : Behaviour
	{
		private Dictionary<string, int> m_dicInt = new Dictionary<string, int>();
		private HashSet<string> m_setTrigger = new HashSet<string>();

		public void SetInteger(string name, int value) { m_dicInt[name] = value; }
		public int GetInteger(string name) { return m_dicInt.TryGetValue(name, out int n) ? n : 0; }
		public void SetTrigger(string name) { m_setTrigger.Add(name); }
		/// <summary>
		/// Triggers are never cleared in this stub, so a trigger stays set for good, unlike Unity,
		/// where the state machine resets a trigger once a transition consumes it.
		/// </summary>
		public bool GetBool(string name) { return m_setTrigger.Contains(name); }
	}

	public class Material : Object { }

	public class Renderer : Component
	{
		public Material material { get; set; }
	}

	/// <summary>Particles are not rendered: nothing to stop.</summary>
	public class ParticleSystem : Component
	{
		public void Stop(bool withChildren = true) { }
	}

	public class Camera : Behaviour { }

	public enum TextureFormat
	{
		RGB24 = 3,
		RGBA32 = 4,
	}

	public class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
	}

	/// <summary>The renderer is not rebuilt, so ReadPixels leaves the picture blank; PNG files are real.</summary>
	public class Texture2D : Texture
	{
		private static readonly byte[] s_arPngSignature = { 137, 80, 78, 71, 13, 10, 26, 10 };
		private static uint[] s_arCrcTable;
		private TextureFormat m_eFormat;

		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, false) { }

		public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
		{
			this.width = width;
			this.height = height;
			m_eFormat = textureFormat;
		}

		public void ReadPixels(Rect source, int destX, int destY) { }
		public void Apply() { }

		public byte[] EncodeToPNG()
		{
			int nChannels = m_eFormat == TextureFormat.RGB24 ? 3 : 4;
			MemoryStream raw = new MemoryStream();
			using (System.IO.Compression.ZLibStream z = new System.IO.Compression.ZLibStream(raw, System.IO.Compression.CompressionLevel.Fastest, true))
			{
				byte[] arRow = new byte[1 + width * nChannels];
				for (int y = 0; y < height; y++) { z.Write(arRow, 0, arRow.Length); }
			}
			MemoryStream png = new MemoryStream();
			png.Write(s_arPngSignature, 0, 8);
			byte[] arHeader = new byte[13];
			WriteBigEndian(arHeader, 0, (uint)width);
			WriteBigEndian(arHeader, 4, (uint)height);
			arHeader[8] = 8;
			arHeader[9] = (byte)(nChannels == 3 ? 2 : 6);
			WriteChunk(png, "IHDR", arHeader);
			WriteChunk(png, "IDAT", raw.ToArray());
			WriteChunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		/// <summary>Takes the size from a PNG's header; false when the data is not a PNG.</summary>
		public bool LoadImage(byte[] data)
		{
			if (data == null || data.Length < 24 || !data.Take(8).SequenceEqual(s_arPngSignature)) { return false; }
			// Only width and height are read, from the IHDR fields after the signature and chunk
			// header, and no pixels are decoded, unlike Unity, which decodes the whole image and
			// also accepts JPG data.
			width = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
			height = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
			return true;
		}

		private static void WriteBigEndian(byte[] ar, int nOffset, uint nValue)
		{
			ar[nOffset] = (byte)(nValue >> 24);
			ar[nOffset + 1] = (byte)(nValue >> 16);
			ar[nOffset + 2] = (byte)(nValue >> 8);
			ar[nOffset + 3] = (byte)nValue;
		}

		private static void WriteChunk(Stream s, string strType, byte[] arData)
		{
			byte[] arLen = new byte[4];
			WriteBigEndian(arLen, 0, (uint)arData.Length);
			s.Write(arLen, 0, 4);
			byte[] arBody = System.Text.Encoding.ASCII.GetBytes(strType).Concat(arData).ToArray();
			s.Write(arBody, 0, arBody.Length);
			byte[] arCrc = new byte[4];
			WriteBigEndian(arCrc, 0, Crc32(arBody));
			s.Write(arCrc, 0, 4);
		}

		private static uint Crc32(byte[] ar)
		{
			if (s_arCrcTable == null)
			{
				s_arCrcTable = new uint[256];
				for (uint n = 0; n < 256; n++)
				{
					uint c = n;
					for (int k = 0; k < 8; k++) { c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1; }
					s_arCrcTable[n] = c;
				}
			}
			uint crc = 0xFFFFFFFFu;
			foreach (byte b in ar) { crc = s_arCrcTable[(crc ^ b) & 0xFF] ^ (crc >> 8); }
			return crc ^ 0xFFFFFFFFu;
		}
	}

	public static class RectTransformUtility
	{
		/// <summary>Screen-space overlay canvas: a UI object's world position is in screen pixels.</summary>
		public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
		{
			localPoint = rect.InverseTransformPoint(screenPoint);
			return true;
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name { get; internal set; }
	}

	/// <summary>LoadScene takes effect at the end of the frame, by the builder the host registered.</summary>
	public static class SceneManager
	{
		public static void LoadScene(string sceneName) { EngineHost.s_strPendingScene = sceneName; }
		public static Scene GetActiveScene() { return new Scene { name = EngineHost.s_strActiveScene }; }
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		private List<UnityAction> m_listListener = new List<UnityAction>();

		public void AddListener(UnityAction call) { m_listListener.Add(call); }

		public void Invoke()
		{
			foreach (UnityAction call in m_listListener.ToArray()) { call(); }
		}
	}
}

namespace UnityEngine.UI
{
	public class Graphic : MonoBehaviour
	{
		public Color color { get; set; } = Color.white;
	}

	public class Text : Graphic
	{
		public string text { get; set; } = string.Empty;
		public int fontSize { get; set; } = 14;
	}

	public class Image : Graphic { }

	public class RawImage : Graphic
	{
		public Texture texture { get; set; }
	}

	public class Selectable : MonoBehaviour
	{
		public bool interactable { get; set; } = true;
	}

	public class Button : Selectable
	{
		public class ButtonClickedEvent : Events.UnityEvent { }

		public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
	}
}

namespace UnityEngine.EventSystems
{
	/// <summary>The scene's event system; the host delivers the pointer events in its place.</summary>
	public class EventSystem : MonoBehaviour { }

	public class PointerEventData
	{
		public Vector2 position { get; set; }

		public PointerEventData(EventSystem eventSystem) { }
	}

	public interface IEventSystemHandler { }
	public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
	public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
	public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
}

namespace UnityEngine.Analytics
{
	/// <summary>The analytics service is not rebuilt: events are printed.</summary>
	public static class Analytics
	{
		public static void CustomEvent(string customEventName, IDictionary<string, object> eventData = null)
		{
			string strData = eventData == null || eventData.Count == 0 ? string.Empty : " " + string.Join(", ", eventData.Select(p => p.Key + "=" + p.Value));
			Debug.Log("[Analytics] " + customEventName + strData);
		}
	}
}
