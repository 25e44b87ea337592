// Stand-in for the Unity engine (not rebuilt): Resources read from JSON, PNG and WAV files,
// JsonUtility, and the rendering, animation, physics and web members the scripts call.
// Nothing is drawn; Physics finds nothing (the stand-in world has no colliders).
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;

namespace UnityEngine
{
	public static class Resources
	{
		static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();
		static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();
		static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

		static string Folder { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

		internal static void Clear() { loaded.Clear(); }

		public static T Load<T>(string path) where T : Object { return Load(path) as T; }

		public static Object Load(string path)
		{
			if (loaded.TryGetValue(path, out var cached)) return cached;
			var file = Path.Combine(Folder, path);
			Object asset = null;
			if (File.Exists(file + ".json"))
			{
				var json = JsonDocument.Parse(File.ReadAllText(file + ".json")).RootElement;
				asset = json.TryGetProperty("components", out _) ? Engine.Prefab(Path.GetFileName(path), go => Build(go, json)) : (Object)FromJson(json);
			}
			else if (File.Exists(file + ".png"))
			{
				var png = File.ReadAllBytes(file + ".png");
				asset = new Texture2D(ReadInt(png, 16), ReadInt(png, 20)) { name = Path.GetFileName(path) };
			}
			else if (File.Exists(file + ".wav"))
			{
				asset = new AudioClip { name = Path.GetFileName(path) };
			}
			return loaded[path] = asset;
		}

		static int ReadInt(byte[] b, int at) { return b[at] << 24 | b[at + 1] << 16 | b[at + 2] << 8 | b[at + 3]; }

		static Object FromJson(JsonElement json)
		{
			var asset = (Object)Activator.CreateInstance(FindType(json.GetProperty("type").GetString()), true);
			Fill(asset, json);
			return asset;
		}

		static void Build(GameObject go, JsonElement json)
		{
			if (json.TryGetProperty("tag", out var tag)) go.tag = tag.GetString();
			if (json.TryGetProperty("children", out var children))
			{
				foreach (var childJson in children.EnumerateArray())
				{
					var child = new GameObject(childJson.GetProperty("name").GetString());
					child.transform.SetParent(go.transform, false);
					Build(child, childJson);
				}
			}
			foreach (var spec in json.GetProperty("components").EnumerateArray())
			{
				var type = FindType(spec.GetProperty("type").GetString());
				Fill(go.GetComponent(type) ?? go.AddComponent(type), spec, go);
			}
		}

		/// <summary>Fills public and [SerializeField] fields from a JSON object's properties; in a prefab
		/// a string names the child that an object field refers to.</summary>
		static void Fill(object target, JsonElement json, GameObject prefab = null)
		{
			foreach (var p in json.EnumerateObject())
			{
				if (p.Name == "type" || p.Name == "components" || p.Name == "children" || p.Name == "name" || p.Name == "tag") continue;
				var field = Engine.Field(target.GetType(), p.Name);
				if (prefab != null && p.Value.ValueKind == JsonValueKind.String && typeof(Object).IsAssignableFrom(field.FieldType))
				{
					var child = prefab.transform.Find(p.Value.GetString()).gameObject;
					field.SetValue(target, field.FieldType == typeof(GameObject) ? child : (object)child.GetComponent(field.FieldType));
				}
				else
				{
					field.SetValue(target, p.Value.Deserialize(field.FieldType, options));
				}
			}
		}

		static Type FindType(string name)
		{
			if (types.TryGetValue(name, out var t)) return t;
			t = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => a.GetTypes()).First(x => x.FullName == name || x.Name == name);
			return types[name] = t;
		}

		internal static string ToJson(object obj) { return JsonSerializer.Serialize(obj, obj.GetType(), options); }
		internal static T FromJson<T>(string json) { return JsonSerializer.Deserialize<T>(json, options); }
	}

	public static class JsonUtility
	{
		/// <summary>
		/// Reads and writes public fields and public properties but not private [SerializeField]
		/// fields, unlike Unity's JsonUtility, which handles public and [SerializeField] fields and
		/// no properties.
		/// </summary>
		public static string ToJson(object obj) { return Resources.ToJson(obj); }
		public static T FromJson<T>(string json) { return Resources.FromJson<T>(json); }
	}

	public class Texture2D : Object
	{
		public int width { get; private set; }
		public int height { get; private set; }

		public Texture2D(int width, int height) { this.width = width; this.height = height; }

		/// <summary>A blank (transparent) PNG of the texture's size.</summary>
		public byte[] EncodeToPNG()
		{
			var raw = new MemoryStream();
			using (var z = new ZLibStream(raw, CompressionLevel.Fastest, true))
			{
				var row = new byte[1 + width * 4];
				for (int y = 0; y < height; y++) z.Write(row, 0, row.Length);
			}
			var png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
			var header = new byte[13];
			WriteInt(header, 0, width);
			WriteInt(header, 4, height);
			header[8] = 8;
			header[9] = 6;
			Chunk(png, "IHDR", header);
			Chunk(png, "IDAT", raw.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		static void WriteInt(byte[] b, int at, int v) { b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v; }

		static void Chunk(Stream s, string type, byte[] data)
		{
			var b = new byte[12 + data.Length];
			WriteInt(b, 0, data.Length);
			for (int i = 0; i < 4; i++) b[4 + i] = (byte)type[i];
			Array.Copy(data, 0, b, 8, data.Length);
			uint crc = 0xFFFFFFFF;
			for (int i = 4; i < 8 + data.Length; i++)
			{
				crc ^= b[i];
				for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
			}
			WriteInt(b, 8 + data.Length, (int)~crc);
			s.Write(b, 0, b.Length);
		}
	}

	public class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
		{
			// The pivot is ignored here, while Unity keeps it on the sprite.
			return new Sprite { texture = texture, rect = rect, name = texture.name };
		}
	}

	public class AudioClip : Object
	{
	}

	public class Shader : Object
	{
		/// <summary>
		/// Any name gives a new shader here, while Unity returns null for a shader it cannot find.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Material : Object
	{
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		readonly HashSet<string> keywords = new HashSet<string>();

		public Material(Shader shader) { name = shader.name; }

		public Color color
		{
			get { return GetColor("_Color"); }
			set { SetColor("_Color", value); }
		}

		public void SetColor(string propertyName, Color value) { colors[propertyName] = value; }
		public Color GetColor(string propertyName) { return colors.TryGetValue(propertyName, out var c) ? c : Color.white; }
		public void EnableKeyword(string keyword) { keywords.Add(keyword); }
		public bool IsKeywordEnabled(string keyword) { return keywords.Contains(keyword); }
	}

	public class Renderer : Component
	{
		Material[] shared = { new Material(Shader.Find("Standard")) };

		public Material[] materials
		{
			// Only the array is copied, so callers get the renderer's own Material objects,
			// whereas Unity hands back per-renderer copies of each material.
			get { return (Material[])shared.Clone(); }
			set { shared = (Material[])value.Clone(); }
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }
	}

	public class Camera : Behaviour
	{
		public void Render() { }
	}

	public class Canvas : Behaviour
	{
		public float scaleFactor { get; set; } = 1f;
	}

	public class NavMeshAgent : Behaviour
	{
	}

	/// <summary>The controller asset: its default state and the state each trigger leads to.</summary>
	public class RuntimeAnimatorController : Object
	{
		public string defaultState;
		public Dictionary<string, string> triggers = new Dictionary<string, string>();
	}

	public struct AnimatorStateInfo
	{
		readonly string stateName;
		public int shortNameHash { get; private set; }
		public float normalizedTime { get; private set; }

		internal AnimatorStateInfo(string name, float time)
		{
			stateName = name;
			shortNameHash = Animator.StringToHash(name);
			normalizedTime = time;
		}

		public bool IsName(string name) { return name == stateName; }
	}

	/// <summary>Moves between the controller's states by trigger; like Unity it starts again from the
	/// default state each time it is enabled.</summary>
	public class Animator : Behaviour
	{
		string state;
		float stateTime;

		public RuntimeAnimatorController runtimeAnimatorController { get; set; }

		void OnEnable() { Play(runtimeAnimatorController == null ? null : runtimeAnimatorController.defaultState); }

		void Update() { stateTime += Time.deltaTime; }

		public void SetTrigger(string name)
		{
			// The trigger changes the state at once, while Unity only sets the parameter and takes
			// the transition on a later update.
			if (runtimeAnimatorController.triggers.TryGetValue(name, out var next)) Play(next);
		}

		/// <summary>
		/// The layer index is ignored and normalizedTime reports seconds spent in the state,
		/// whereas Unity reads the given layer and gives the fraction of the state's length played.
		/// </summary>
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(state, stateTime); }

		public void Play(string stateName, int layer = -1, float normalizedTime = 0f)
		{
			state = stateName;
			stateTime = normalizedTime;
		}

		public void Play(int stateNameHash, int layer = -1, float normalizedTime = 0f)
		{
			var c = runtimeAnimatorController;
			// Only the default state and trigger targets can match, and an unknown hash sets the
			// state to null, while Unity can play any state in the controller.
			Play(c.triggers.Values.Append(c.defaultState).FirstOrDefault(s => StringToHash(s) == stateNameHash), layer, normalizedTime);
		}

		public static int StringToHash(string name)
		{
			int hash = 0;
			foreach (var ch in name ?? "") hash = hash * 31 + ch;
			return hash;
		}
	}

	public static class Physics
	{
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			return false;
		}
	}

	/// <summary>A real HTTP GET.</summary>
	public class WWW : CustomYieldInstruction
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		readonly Task<string> request;

		public WWW(string url) { request = client.GetStringAsync(url); }

		public bool isDone { get { return request.IsCompleted; } }
		public string text { get { return request.Status == TaskStatus.RanToCompletion ? request.Result : ""; } }
		public string error { get { return request.IsFaulted ? request.Exception.InnerException.Message : request.IsCanceled ? "timeout" : null; } }
		public override bool keepWaiting { get { return !isDone; } }
	}
}
