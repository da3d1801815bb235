// Stand-in for Unity's engine (UnityEngine): only what the game's scripts call, enough for them to run.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y)
		{
			this.x = x;
			this.y = y;
			z = 0;
		}

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero
		{
			get { return new Vector3(0, 0, 0); }
		}

		public static Vector3 one
		{
			get { return new Vector3(1, 1, 1); }
		}

		public static Vector3 operator +(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator -(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator -(Vector3 a)
		{
			return new Vector3(-a.x, -a.y, -a.z);
		}

		public static Vector3 operator *(Vector3 a, float d)
		{
			return new Vector3(a.x * d, a.y * d, a.z * d);
		}

		public static Vector3 operator /(Vector3 a, float d)
		{
			return new Vector3(a.x / d, a.y / d, a.z / d);
		}

		/// <summary>
		/// This checks exact component equality, while Unity's Vector3 == treats vectors within a
		/// small tolerance as equal.
		/// </summary>
		public static bool operator ==(Vector3 a, Vector3 b)
		{
			return a.x == b.x && a.y == b.y && a.z == b.z;
		}

		public static bool operator !=(Vector3 a, Vector3 b)
		{
			return !(a == b);
		}

		public override bool Equals(object o)
		{
			return o is Vector3 v && this == v;
		}

		public override int GetHashCode()
		{
			return HashCode.Combine(x, y, z);
		}

		public static float Distance(Vector3 a, Vector3 b)
		{
			Vector3 d = a - b;
			return (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
		}

		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDelta)
		{
			float distance = Distance(current, target);
			if (distance <= maxDelta || distance == 0)
			{
				return target;
			}
			return current + (target - current) / distance * maxDelta;
		}

		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
		}
	}

	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static implicit operator Vector3(Vector2 v)
		{
			return new Vector3(v.x, v.y, 0);
		}

		public static implicit operator Vector2(Vector3 v)
		{
			return new Vector2(v.x, v.y);
		}
	}

	public struct Quaternion
	{
		/// <summary>
		/// This stub's Quaternion has no components, so identity is an empty value; Unity's
		/// identity has w = 1.
		/// </summary>
		public static Quaternion identity
		{
			get { return new Quaternion(); }
		}
	}

	public struct Color
	{
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float r, float g, float b)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			a = 1;
		}

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color white
		{
			get { return new Color(1, 1, 1); }
		}

		public static Color black
		{
			get { return new Color(0, 0, 0); }
		}

		public static Color green
		{
			get { return new Color(0, 1, 0); }
		}

		public static Color red
		{
			get { return new Color(1, 0, 0); }
		}

		public static bool operator ==(Color x, Color y)
		{
			return x.r == y.r && x.g == y.g && x.b == y.b && x.a == y.a;
		}

		public static bool operator !=(Color x, Color y)
		{
			return !(x == y);
		}

		public override bool Equals(object o)
		{
			return o is Color c && this == c;
		}

		public override int GetHashCode()
		{
			return HashCode.Combine(r, g, b, a);
		}
	}

	public struct Rect
	{
		public float x;
		public float y;
		public float width;
		public float height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public static class Mathf
	{
		public static int Abs(int v)
		{
			return Math.Abs(v);
		}

		public static float Abs(float v)
		{
			return Math.Abs(v);
		}

		public static float Floor(float v)
		{
			return (float)Math.Floor(v);
		}

		public static float Min(float a, float b)
		{
			return a < b ? a : b;
		}

		public static float Max(float a, float b)
		{
			return a > b ? a : b;
		}

		public static float Clamp01(float v)
		{
			return v < 0 ? 0 : v > 1 ? 1 : v;
		}
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Values live only in this dictionary for the process's lifetime; Unity's PlayerPrefs
		/// saves them to disk.
		/// </summary>
		static readonly Dictionary<string, object> store = new Dictionary<string, object>();

		public static int GetInt(string key)
		{
			return GetInt(key, 0);
		}

		public static int GetInt(string key, int defaultValue)
		{
			return store.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			store[key] = value;
		}

		public static string GetString(string key)
		{
			return GetString(key, "");
		}

		public static string GetString(string key, string defaultValue)
		{
			return store.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
		}

		public static void SetString(string key, string value)
		{
			store[key] = value ?? "";
		}

		public static bool HasKey(string key)
		{
			return store.ContainsKey(key);
		}

		public static void DeleteKey(string key)
		{
			store.Remove(key);
		}

		public static void DeleteAll()
		{
			store.Clear();
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.Out.WriteLine(message?.ToString() ?? "Null");
		}

		public static void LogError(object message)
		{
			Console.Out.WriteLine("Error: " + (message?.ToString() ?? "Null"));
		}
	}

	public static class Application
	{
		public static string lastOpenedUrl;
		public static bool quitRequested;

		/// <summary>
		/// This only records and prints the URL, and Quit only sets a flag; Unity opens the URL and
		/// ends the player.
		/// </summary>
		public static void OpenURL(string url)
		{
			lastOpenedUrl = url;
			Console.Out.WriteLine("Application.OpenURL: " + url);
		}

		public static void Quit()
		{
			quitRequested = true;
			Console.Out.WriteLine("Application.Quit");
		}
	}

	public static class Random
	{
		static readonly System.Random shared = new System.Random();

		public static int Range(int min, int max)
		{
			return max <= min ? min : shared.Next(min, max);
		}

		public static float Range(float min, float max)
		{
			return min + (float)shared.NextDouble() * (max - min);
		}
	}

	public static class GUIUtility
	{
		/// <summary>
		/// A plain field, not the system clipboard that Unity reads and writes.
		/// </summary>
		public static string systemCopyBuffer = "";
	}

	/// <summary>
	/// The class name is ignored, and only setText and getText work, on one in-memory string; Unity
	/// calls into Java.
	/// </summary>
	public class AndroidJavaClass
	{
		static string clipboard = "";

		public AndroidJavaClass(string className)
		{
		}

		public void CallStatic(string method, params object[] args)
		{
			if (method != "setText")
			{
				throw new NotSupportedException("AndroidJavaClass.CallStatic " + method);
			}
			clipboard = args.Length > 0 ? args[0]?.ToString() ?? "" : "";
		}

		public T CallStatic<T>(string method, params object[] args)
		{
			if (method != "getText")
			{
				throw new NotSupportedException("AndroidJavaClass.CallStatic " + method);
			}
			return (T)(object)clipboard;
		}
	}
}
