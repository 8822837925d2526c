// Stand-in for the Unity engine: only the members that the scripts in src/ use, plus MonoBehaviour.RunFrame,
// with which the host (example/Program.cs) runs one frame. It renders nothing.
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
		// Scenes are never unloaded here, so every object already outlives a scene load.
		public static void DontDestroyOnLoad(Object target) { }
	}

	public class GUISkin : Object { }

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 down => new Vector3(0, -1, 0);
		public static Vector3 operator *(Vector3 v, float d) => new Vector3(v.x * d, v.y * d, v.z * d);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
	}

	public enum Space { World }

	public class Transform
	{
		public GameObject gameObject;
		internal Transform parent;
		internal List<Transform> children = new List<Transform>();
		// Turns are summed per axis: exact while all turns share one axis, as the scripts' do.
		Vector3 turn;
		public Vector3 eulerAngles => new Vector3((turn.x % 360 + 360) % 360, (turn.y % 360 + 360) % 360, (turn.z % 360 + 360) % 360);

		public void SetParent(Transform p) { parent = p; p.children.Add(this); }
		public Transform Find(string n)
		{
			Transform t = this;
			foreach (string s in n.Split('/')) t = t?.children.FirstOrDefault(c => c.gameObject.name == s);
			return t;
		}
		public void Rotate(Vector3 eulers, Space relativeTo) { turn += eulers; }
		public void RotateAround(Vector3 axis, float angle) { turn += axis * angle; }
	}

	public class GameObject : Object
	{
		public static List<GameObject> scene = new List<GameObject>();
		public string name;
		public bool activeSelf = true;
		public Transform transform;
		internal List<MonoBehaviour> behaviours = new List<MonoBehaviour>();

		public GameObject(string name) { this.name = name; transform = new Transform { gameObject = this }; scene.Add(this); }
		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public static GameObject Find(string name)
		{
			string[] path = name.Split('/', 2);
			foreach (GameObject g in scene.Where(g => g.name == path[0]))
			{
				Transform t = path.Length > 1 ? g.transform.Find(path[1]) : g.transform;
				if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
			}
			return null;
		}
		public T AddComponent<T>() where T : MonoBehaviour, new()
		{
			T b = new T { gameObject = this };
			behaviours.Add(b);
			// Awake is sent even to a component on an inactive object, whereas Unity waits until
			// the object is first active.
			b.Send("Awake");
			if (activeInHierarchy) b.Send("OnEnable");
			return b;
		}
		/// <summary>
		/// Deactivating sends nothing here, while Unity sends OnDisable.
		/// </summary>
		public void SetActive(bool value)
		{
			bool was = activeInHierarchy;
			activeSelf = value;
			if (!was && activeInHierarchy) Enable(transform);
		}
		static void Enable(Transform t)
		{
			if (!t.gameObject.activeSelf) return;
			foreach (MonoBehaviour b in t.gameObject.behaviours) b.Send("OnEnable");
			foreach (Transform c in t.children) Enable(c);
		}
		public void SendMessage(string methodName, object value = null)
		{
			// A message that no behaviour has is dropped silently, whereas Unity's default options
			// log an error.
			foreach (MonoBehaviour b in behaviours.ToList()) b.Send(methodName, value);
		}
	}

	public class MonoBehaviour : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		const BindingFlags anyMethod = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		bool started;
		List<(IEnumerator routine, float at)> routines = new List<(IEnumerator, float)>();

		internal void Send(string methodName, object value = null)
		{
			MethodInfo m = GetType().GetMethod(methodName, anyMethod);
			m?.Invoke(this, m.GetParameters().Length > 0 ? new[] { value } : null);
		}
		public void StartCoroutine(string methodName)
		{
			// Only a WaitForSeconds yield works here; Unity also accepts null and other yield
			// instructions.
			Step((IEnumerator)GetType().GetMethod(methodName, anyMethod).Invoke(this, null));
		}
		void Step(IEnumerator routine)
		{
			if (routine.MoveNext()) routines.Add((routine, Time.time + ((WaitForSeconds)routine.Current).seconds));
		}

		// The host's call: one frame of the given length. Start before a behaviour's first Update, then Update, then coroutines.
		public static void RunFrame(float deltaTime)
		{
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			List<MonoBehaviour> live = GameObject.scene.Where(g => g.activeInHierarchy).SelectMany(g => g.behaviours).ToList();
			foreach (MonoBehaviour b in live.Where(b => !b.started)) { b.started = true; b.Send("Start"); }
			foreach (MonoBehaviour b in live) b.Send("Update");
			foreach (MonoBehaviour b in live)
				foreach (var r in b.routines.ToList().Where(r => Time.time >= r.at)) { b.routines.Remove(r); b.Step(r.routine); }
		}
	}

	public class WaitForSeconds
	{
		public float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public static class Time
	{
		public static float deltaTime, time;
	}

	public enum DeviceOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, FaceUp, FaceDown }
	public enum ScreenOrientation { Unknown, LandscapeLeft, LandscapeRight }
	public static class SleepTimeout { public const int NeverSleep = -1; }

	public static class Input
	{
		public static DeviceOrientation deviceOrientation;
		public static Dictionary<string, float> axes = new Dictionary<string, float>();
		public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
	}

	public static class Screen
	{
		public static ScreenOrientation orientation;
		public static int sleepTimeout;
	}

	public static class Application
	{
		/// <summary>
		/// The address is only printed, not opened as Unity does.
		/// </summary>
		public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	// Kept in a file in the working folder, so values last between runs.
	public static class PlayerPrefs
	{
		const string file = "PlayerPrefs.txt";
		static Dictionary<string, int> Load() => File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1])) : new Dictionary<string, int>();
		public static bool HasKey(string key) => Load().ContainsKey(key);
		public static int GetInt(string key) => Load().GetValueOrDefault(key);
		public static void SetInt(string key, int value)
		{
			Dictionary<string, int> d = Load();
			d[key] = value;
			File.WriteAllLines(file, d.Select(p => p.Key + "=" + p.Value));
		}
	}

	public static class Resources
	{
		// Assets lie under Resources/ beside the program; only GUI skins are asked for.
		public static Object Load(string path) => File.Exists(Path.Combine(AppContext.BaseDirectory, "Resources", path + ".guiskin")) ? new GUISkin() : null;
	}

	// Reaches the C# stand-in class of the Java class's full name.
	public class AndroidJavaObject : IDisposable
	{
		protected Type type;
		object target;

		public T GetStatic<T>(string fieldName)
		{
			object v = type.GetField(fieldName).GetValue(null);
			return (T)(typeof(T) == typeof(AndroidJavaObject) ? new AndroidJavaObject { type = type, target = v } : v);
		}
		public void Call(string methodName, params object[] args) { Call<object>(methodName, args); }
		public T Call<T>(string methodName, params object[] args) => (T)type.GetMethod(methodName).Invoke(target, args);
		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) { type = Type.GetType(className); }
	}
}

namespace UnityEngine.UI
{
	public class InputField : MonoBehaviour
	{
		public string text = "";
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static string activeScene;
		/// <summary>
		/// Only the name is recorded: unlike Unity, nothing is unloaded or destroyed.
		/// </summary>
		public static void LoadScene(string sceneName) { activeScene = sceneName; Console.WriteLine("LoadScene " + sceneName); }
	}
}

namespace UnityEngine.EventSystems { }
