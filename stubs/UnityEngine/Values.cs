// Stand-in for the Unity engine's value types and small services: vectors, time, input, logging, application,
// player preferences, audio, camera, screen, immediate-mode GUI and random numbers.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {
	public struct Vector2 {
		public float x, y;

		public Vector2(float x, float y) {
			this.x = x;
			this.y = y;
		}

		public static Vector2 operator +(Vector2 a, Vector2 b) {
			return new Vector2(a.x + b.x, a.y + b.y);
		}

		public static implicit operator Vector2(Vector3 v) {
			return new Vector2(v.x, v.y);
		}

		public static implicit operator Vector3(Vector2 v) {
			return new Vector3(v.x, v.y, 0);
		}
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) {
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator -(Vector3 a, Vector3 b) {
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator *(Vector3 a, float f) {
			return new Vector3(a.x * f, a.y * f, a.z * f);
		}
	}

	public struct Quaternion {
		public static Quaternion identity;
	}

	public enum KeyCode { A, LeftArrow, RightArrow, Escape }

	public static class Time {
		public static float timeScale = 1;
		public static float deltaTime { get; private set; }
		public static float time { get; private set; }
		public static float timeSinceLevelLoad { get; internal set; }

		internal static void Advance(float seconds) {
			deltaTime = seconds * timeScale;
			time += deltaTime;
			timeSinceLevelLoad += deltaTime;
		}
	}

	public class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}

	public static class Input {
		internal static HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		internal static bool button, buttonDown, buttonUp;

		public static Vector3 mousePosition { get; internal set; }

		public static bool GetKeyDown(KeyCode key) {
			return down.Contains(key);
		}

		public static bool GetKeyUp(KeyCode key) {
			return up.Contains(key);
		}

		/// <summary>
		/// The button number is ignored by all three mouse queries here, so every button reads the
		/// same. Unity answers for the button with that index.
		/// </summary>
		public static bool GetMouseButtonDown(int button) {
			return buttonDown;
		}

		public static bool GetMouseButton(int button) {
			return Input.button;
		}

		public static bool GetMouseButtonUp(int button) {
			return buttonUp;
		}

		internal static void EndFrame() {
			down.Clear();
			up.Clear();
			buttonDown = buttonUp = false;
		}
	}

	public static class Debug {
		public static void Log(object message) {
			Console.WriteLine(message);
		}
	}

	public static class Application {
		public static string loadedLevelName { get; internal set; }

		public static void LoadLevel(string name) {
			Engine.nextScene = name;
		}

		public static void Quit() {
			Console.WriteLine("quit");
			Engine.quit = true;
			PlayerPrefs.Save();
		}

		/// <summary>
		/// Only writes the address to the console, unlike Unity, which opens it in the system's
		/// browser.
		/// </summary>
		public static void OpenURL(string url) {
			Console.WriteLine("open: " + url);
		}
	}

	/// <summary>
	/// Kept in a file outside the checkout, in the user's application data folder.
	/// </summary>
	public static class PlayerPrefs {
		static string file = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "unity-stand-in", "PlayerPrefs.txt");
		static Dictionary<string, string> prefs;

		static Dictionary<string, string> Prefs {
			get {
				if (prefs == null) {
					prefs = File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();
				}
				return prefs;
			}
		}

		internal static void Use(string path) {
			file = path;
			prefs = null;
		}

		public static bool HasKey(string key) {
			return Prefs.ContainsKey(key);
		}

		public static string GetString(string key) {
			string value;
			return Prefs.TryGetValue(key, out value) ? value : "";
		}

		public static int GetInt(string key) {
			int value;
			return int.TryParse(GetString(key), out value) ? value : 0;
		}

		public static void SetString(string key, string value) {
			Prefs[key] = value;
		}

		public static void SetInt(string key, int value) {
			Prefs[key] = value.ToString();
		}

		public static void Save() {
			Directory.CreateDirectory(Path.GetDirectoryName(file));
			File.WriteAllLines(file, Prefs.Select(p => p.Key + "\t" + p.Value));
		}
	}

	public class AudioSource : Component {
		public void Play() {
			Console.WriteLine("sound: " + name);
		}

		/// <summary>
		/// Nothing keeps sounding here, so there is nothing to hold.
		/// </summary>
		public void Pause() {
		}
	}

	public class Camera : Component {
		public float orthographicSize = 300;
		public float aspect = 4f / 3;

		public static Camera mainCamera {
			get { return GameObject.FindWithTag("MainCamera").GetComponent<Camera>(); }
		}

		/// <summary>
		/// Nothing renders here, so no camera is ever the current one.
		/// </summary>
		public static Camera current {
			get { return null; }
		}
	}

	public static class Screen {
		public static int width = 800;
		public static int height = 600;
	}

	public class Texture : Object {
	}

	public class GUISkin : Object {
	}

	public struct Rect {
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height) {
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public static class GUI {
		public static GUISkin skin;
		internal static string typed = "";

		/// <summary>
		/// The position is ignored and nothing is drawn. The field gets back whatever was typed
		/// since the last call, cut to maxLength. Unity draws an editable box and returns its
		/// edited text.
		/// </summary>
		public static string TextField(Rect position, string text, int maxLength) {
			string result = (text ?? "") + typed;
			typed = "";
			return result.Length > maxLength ? result.Substring(0, maxLength) : result;
		}
	}

	public static class Random {
		static System.Random generator = new System.Random();

		public static int Range(int min, int max) {
			return generator.Next(min, max);
		}
	}
}
