// Stand-in for the Unity engine (UnityEngine): only the members the game's scripts call, with no
// rendering. Engine.Frame is the frame the host runs; animations move nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		/// <summary>
		/// Destroy acts at once here and ignores anything but a GameObject; Unity waits until the
		/// end of the frame and can also destroy components.
		/// </summary>
		public static void Destroy(Object _obj)
		{
			if (_obj is GameObject go)
			{
				go.SetActive(false);
				go.transform.parent = null;
				foreach (Transform t in go.transform.children.ToArray()) Destroy(t.gameObject);
				GameObject.all.Remove(go);
			}
		}

		/// <summary>
		/// Inactive objects are searched too in this stub; Unity's FindObjectOfType skips them.
		/// </summary>
		public static T FindObjectOfType<T>() where T : Component
		{
			return GameObject.all.Select(go => go.GetComponent<T>()).FirstOrDefault(c => c != null);
		}
	}

	public class GameObject : Object
	{
		internal static List<GameObject> all = new List<GameObject>();
		internal List<Component> components = new List<Component>();
		private bool _bActive = true;
		public Transform transform;

		public GameObject(string _sName)
		{
			name = _sName;
			transform = AddComponent<Transform>();
			all.Add(this);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type _type)
		{
			foreach (RequireComponentAttribute req in _type.GetCustomAttributes(typeof(RequireComponentAttribute), true))
				if (GetComponent(req.m_Type0) == null) AddComponent(req.m_Type0);
			Component c = (Component)Activator.CreateInstance(_type);
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
		public Component GetComponent(Type _type) { return components.FirstOrDefault(_type.IsInstanceOfType); }
		public void SetActive(bool _bValue) { _bActive = _bValue; }
		public bool activeSelf { get { return _bActive; } }
		public bool activeInHierarchy { get { return _bActive && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SendMessage(string _sMethod)
		{
			foreach (Component c in components.ToArray()) Engine.Call(c, _sMethod);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

		public T GetComponentInParent<T>()
		{
			for (Transform t = transform; t != null; t = t.parent)
				if (t.GetComponent<T>() != null) return t.GetComponent<T>();
			return default(T);
		}
	}

	public class Behaviour : Component { }

	public class MonoBehaviour : Behaviour
	{
		internal List<KeyValuePair<IEnumerator, float>> coroutines = new List<KeyValuePair<IEnumerator, float>>();
		internal bool awoken;
		internal bool started;

		public void StartCoroutine(IEnumerator _routine)
		{
			if (_routine.MoveNext())
				coroutines.Add(new KeyValuePair<IEnumerator, float>(_routine, Time.time + ((_routine.Current as WaitForSeconds)?.seconds ?? 0)));
		}
	}

	public class Transform : Component
	{
		private Transform _parent;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Quaternion rotation;

		/// <summary>
		/// Setting parent keeps localPosition here, so the world position moves with the new
		/// parent; Unity keeps the world position instead.
		/// </summary>
		public Transform parent
		{
			get { return _parent; }
			set { _parent?.children.Remove(this); _parent = value; _parent?.children.Add(this); }
		}

		public Vector3 position
		{
			// Only offsets are added here; Unity also applies the parents' rotation and scale.
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}

		public int childCount { get { return children.Count; } }
		public Transform GetChild(int _iIndex) { return children[_iIndex]; }
	}

	/// <summary>The host's frame loop: Awake and Start once, then Update, then due coroutines.</summary>
	public static class Engine
	{
		public static bool quit;

		public static void Reset()
		{
			GameObject.all.Clear();
			Time.time = 0;
			quit = false;
			PlayerPrefs.values = null;
		}

		public static void Frame(float _fDelta)
		{
			Time.deltaTime = _fDelta;
			Time.time += _fDelta;
			foreach (string sMethod in new[] { "Awake", "Start", "Update", null })
				foreach (MonoBehaviour b in GameObject.all.ToArray().SelectMany(go => go.components.OfType<MonoBehaviour>()).ToArray())
				{
					if (!b.gameObject.activeInHierarchy) { b.coroutines.Clear(); continue; }
					// Awake waits here for the next Frame; Unity calls it when the object is
					// created or first made active.
					if (sMethod == "Awake" && !b.awoken) { b.awoken = true; Call(b, sMethod); }
					else if (sMethod == "Start" && !b.started) { b.started = true; Call(b, sMethod); }
					else if (sMethod == "Update") Call(b, sMethod);
					else if (sMethod == null) resume(b);
				}
		}

		private static void resume(MonoBehaviour _b)
		{
			foreach (var co in _b.coroutines.ToArray())
			{
				if (co.Value > Time.time || !_b.gameObject.activeInHierarchy) continue;
				_b.coroutines.Remove(co);
				_b.StartCoroutine(co.Key);
			}
		}

		private static Dictionary<(Type, string), MethodInfo> _methods = new Dictionary<(Type, string), MethodInfo>();

		/// <summary>Calls the most derived method of that name, private ones too, as Unity does.</summary>
		public static void Call(object _target, string _sMethod)
		{
			if (!_methods.TryGetValue((_target.GetType(), _sMethod), out MethodInfo m))
				for (Type t = _target.GetType(); t != null && m == null; t = t.BaseType)
					m = _methods[(_target.GetType(), _sMethod)] = t.GetMethod(_sMethod, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
			m?.Invoke(_target, null);
		}
	}

	public static class Time
	{
		public static float time;
		public static float deltaTime;
	}

	public class WaitForSeconds
	{
		public float seconds;
		public WaitForSeconds(float _fSeconds) { seconds = _fSeconds; }
	}

	public class AnimationClip : Object
	{
		public float length;
	}

	public class Animation : Behaviour
	{
		public AnimationClip clip;
		private Dictionary<string, AnimationClip> _clips = new Dictionary<string, AnimationClip>();
		private float _fEnd;

		public void AddClip(AnimationClip _clip, string _sName) { _clips[_sName] = _clip; }
		public bool Play() { return play(clip); }
		public bool Play(string _sName) { return play(_clips.GetValueOrDefault(_sName)); }
		public bool isPlaying { get { return Time.time < _fEnd; } }

		private bool play(AnimationClip _clip)
		{
			if (_clip != null) _fEnd = Time.time + _clip.length;
			return _clip != null;
		}
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		/// <summary>
		/// playOnAwake is stored, but nothing here plays on Awake, unlike Unity.
		/// </summary>
		public bool playOnAwake = true;
		public bool isPlaying;
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying;
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class Material
	{
		private Dictionary<string, Vector2> _offsets = new Dictionary<string, Vector2>();
		public void SetTextureOffset(string _sName, Vector2 _v2Offset) { _offsets[_sName] = _v2Offset; }
		public Vector2 GetTextureOffset(string _sName) { return _offsets.GetValueOrDefault(_sName); }
	}

	public class MeshRenderer : Component
	{
		public Material material = new Material();
	}

	public class LineRenderer : Component
	{
		public Rendering.ShadowCastingMode shadowCastingMode;
		public bool receiveShadows;
		public bool useLightProbes;
		public bool useWorldSpace = true;
		private Vector3[] _positions = new Vector3[0];
		/// <summary>
		/// SetWidth keeps nothing in this stub; Unity sets the line's start and end widths.
		/// </summary>
		public void SetWidth(float _fStart, float _fEnd) { }
		public void SetVertexCount(int _iCount) { _positions = new Vector3[_iCount]; }
		public void SetPosition(int _iIndex, Vector3 _v3Position) { _positions[_iIndex] = _v3Position; }
		public Vector3 GetPosition(int _iIndex) { return _positions[_iIndex]; }
		public int positionCount { get { return _positions.Length; } }
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2(float _x, float _y) { x = _x; y = _y; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float _x, float _y, float _z) { x = _x; y = _y; z = _z; }
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static bool operator ==(Vector3 a, Vector3 b) { return a.x == b.x && a.y == b.y && a.z == b.z; }
		public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
		public override bool Equals(object o) { return o is Vector3 v && v == this; }
		public override int GetHashCode() { return HashCode.Combine(x, y, z); }
	}

	public struct Quaternion
	{
		public Vector3 eulerAngles;
		public static Quaternion Euler(float x, float y, float z) { return new Quaternion { eulerAngles = new Vector3(x, y, z) }; }
	}

	public static class Random
	{
		private static System.Random _random = new System.Random();
		public static void InitState(int _iSeed) { _random = new System.Random(_iSeed); }
		public static float Range(float _fMin, float _fMax) { return _fMin + (float)_random.NextDouble() * (_fMax - _fMin); }
		public static int Range(int _iMin, int _iMax) { return _random.Next(_iMin, _iMax); }
	}

	public static class Mathf
	{
		public static int RoundToInt(float _f) { return (int)Math.Round(_f); }
		public static int Abs(int _i) { return Math.Abs(_i); }
		public static float Max(float a, float b) { return Math.Max(a, b); }
	}

	public static class Debug
	{
		public static void Log(object _message) { Console.WriteLine(_message); }
	}

	/// <summary>Kept in a file (FilePath), so scores and settings survive a restart.</summary>
	public static class PlayerPrefs
	{
		/// <summary>
		/// All values go to one file in the home folder, rewritten on every Set; Unity stores them
		/// per platform and writes them on Save or quit.
		/// </summary>
		public static string FilePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".playerprefs");
		internal static Dictionary<string, string> values;

		private static Dictionary<string, string> load()
		{
			if (values == null)
				values = File.Exists(FilePath) ? File.ReadAllLines(FilePath).Select(l => l.Split('=', 2)).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();
			return values;
		}

		public static string GetString(string _sKey, string _sDefault) { return load().GetValueOrDefault(_sKey, _sDefault); }
		public static int GetInt(string _sKey, int _iDefault) { return int.Parse(GetString(_sKey, "" + _iDefault)); }
		public static void SetInt(string _sKey, int _iValue) { SetString(_sKey, "" + _iValue); }

		public static void SetString(string _sKey, string _sValue)
		{
			load()[_sKey] = _sValue;
			File.WriteAllLines(FilePath, values.Select(p => p.Key + "=" + p.Value));
		}
	}

	public class TextAsset : Object
	{
		public string text;
	}

	/// <summary>Reads the Resources folder copied beside the program; paths have no extension.</summary>
	public static class Resources
	{
		public static T Load<T>(string _sPath) where T : TextAsset, new()
		{
			string sDir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(_sPath));
			string sFile = Directory.Exists(sDir) ? Directory.GetFiles(sDir, Path.GetFileName(_sPath) + ".*").FirstOrDefault() : null;
			return sFile == null ? null : new T { text = File.ReadAllText(sFile) };
		}
	}

	public static class Application
	{
		/// <summary>
		/// Quit only raises Engine.quit here; Unity closes the player.
		/// </summary>
		public static void Quit() { Engine.quit = true; }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HeaderAttribute : Attribute
	{
		/// <summary>
		/// The header text is dropped; Unity shows it in the inspector.
		/// </summary>
		public HeaderAttribute(string _sHeader) { }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public class RequireComponentAttribute : Attribute
	{
		public Type m_Type0;
		public RequireComponentAttribute(Type _type) { m_Type0 = _type; }
	}
}

namespace UnityEngine.Rendering
{
	public enum ShadowCastingMode { Off, On }
}
