// Stand-in for the Unity engine: small helpers (Debug, PlayerPrefs, Screen, KeyCode, Gizmos, attributes).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class Debug
	{
		/// <summary>
		/// Writes the message to standard output, where Unity sends it to the editor console and
		/// the player log.
		/// </summary>
		public static void Log(object pMessage) => Console.Out.WriteLine(pMessage);
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, object> mValues = new Dictionary<string, object>();
		static string mPath;

		public static int GetInt(string pKey, int pDefault = 0) => mValues.TryGetValue(pKey, out object v) && v is int i ? i : pDefault;
		public static float GetFloat(string pKey, float pDefault = 0) => mValues.TryGetValue(pKey, out object v) && v is float f ? f : pDefault;
		public static string GetString(string pKey, string pDefault = "") => mValues.TryGetValue(pKey, out object v) && v is string s ? s : pDefault;
		public static void SetInt(string pKey, int pValue) => mValues[pKey] = pValue;
		public static void SetFloat(string pKey, float pValue) => mValues[pKey] = pValue;
		public static void SetString(string pKey, string pValue) => mValues[pKey] = pValue;
		public static bool HasKey(string pKey) => mValues.ContainsKey(pKey);

		// Host: use this file, reading it if it exists.
		public static void Load(string pPath)
		{
			mPath = pPath;
			mValues.Clear();
			if(!File.Exists(pPath)) return;
			foreach(string line in File.ReadAllLines(pPath))
			{
				string[] parts = line.Split('\t');
				if(parts.Length != 3) continue;
				string key = Unescape(parts[1]), value = Unescape(parts[2]);
				switch(parts[0])
				{
					case "i": mValues[key] = int.Parse(value, CultureInfo.InvariantCulture); break;
					case "f": mValues[key] = float.Parse(value, CultureInfo.InvariantCulture); break;
					case "s": mValues[key] = value; break;
				}
			}
		}

		// One line per key: type (i, f, s), key, value, tab separated and escaped.
		public static void Save()
		{
			// Unless Load has set a path first, nothing is written here, whereas Unity's
			// PlayerPrefs.Save always writes to the platform's storage.
			if(mPath == null) return;
			List<string> lines = new List<string>();
			foreach(KeyValuePair<string, object> pair in mValues)
			{
				string type = pair.Value is int ? "i" : pair.Value is float ? "f" : "s";
				string value = Convert.ToString(pair.Value, CultureInfo.InvariantCulture);
				lines.Add(type + "\t" + Escape(pair.Key) + "\t" + Escape(value));
			}
			File.WriteAllLines(mPath, lines);
		}

		static string Escape(string pText) => pText.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");

		static string Unescape(string pText)
		{
			StringBuilder sb = new StringBuilder();
			for(int i = 0; i < pText.Length; i++)
			{
				char c = pText[i];
				if(c == '\\' && i + 1 < pText.Length)
				{
					c = pText[++i];
					c = c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c;
				}
				sb.Append(c);
			}
			return sb.ToString();
		}
	}

	public static class Screen
	{
		/// <summary>
		/// The size is fixed at 800 by 480, unlike Unity, which reports the current screen or
		/// window size in pixels.
		/// </summary>
		public static int width => 800;
		public static int height => 480;
		public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public enum KeyCode
	{
		None = 0,
		Escape = 27,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		RightArrow = 275,
		LeftArrow = 276
	}

	public enum Space
	{
		World = 0,
		Self = 1
	}

	// Editor drawing: does nothing.
	public static class Gizmos
	{
		public static Color color { get; set; } = Color.white;
		/// <summary>
		/// Gizmo calls draw nothing here, unlike Unity, which draws them in the Scene view.
		/// </summary>
		public static void DrawSphere(Vector3 pCenter, float pRadius) { }
		public static void DrawWireCube(Vector3 pCenter, Vector3 pSize) { }
		public static void DrawWireSphere(Vector3 pCenter, float pRadius) { }
	}

	public class Mesh
	{
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class RangeAttribute : Attribute
	{
		public readonly float min;
		public readonly float max;

		public RangeAttribute(float pMin, float pMax)
		{
			min = pMin;
			max = pMax;
		}
	}
}
