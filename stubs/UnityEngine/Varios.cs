// Stand-in for the rest of the Unity engine that the scripts call (not rebuilt): time, random numbers,
// colours, materials, sprites, UI Text and Image, sound, animation, the application, the log, PlayerPrefs
// and the scene manager. What a player would see or hear off screen prints one line.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale = 1;
		/// <summary>
		/// Fixed at a 60 fps frame scaled by timeScale, where Unity measures the real time since
		/// the last frame.
		/// </summary>
		public static float deltaTime { get { return timeScale / 60f; } }
	}

	public static class Random
	{
		private static System.Random aleatorio = new System.Random();

		public static void InitState(int seed)
		{
			aleatorio = new System.Random(seed);
		}

		public static int Range(int min, int max)
		{
			return aleatorio.Next(min, max);
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a = 1)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color operator +(Color c1, Color c2) { return new Color(c1.r + c2.r, c1.g + c2.g, c1.b + c2.b, c1.a + c2.a); }
		public static Color operator -(Color c1, Color c2) { return new Color(c1.r - c2.r, c1.g - c2.g, c1.b - c2.b, c1.a - c2.a); }

		public static Color Lerp(Color a, Color b, float t)
		{
			t = Math.Clamp(t, 0, 1);
			return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
		}
	}

	public class Material : UnityEngine.Object
	{
		public Color color;
	}

	public class Renderer : Component
	{
		public Material material;
	}

	public class Sprite : UnityEngine.Object
	{
	}

	public class AudioSource : Component
	{
		public void Play()
		{
			Console.WriteLine("sound: " + gameObject.name);
		}
	}

	public class Animation : Component
	{
		public void Play()
		{
			Console.WriteLine("animation: " + gameObject.name);
		}

		public void Play(string animation)
		{
			Console.WriteLine("animation: " + gameObject.name + " " + animation);
		}
	}

	public enum RuntimePlatform { OSXPlayer, WindowsPlayer, IPhonePlayer, Android, LinuxPlayer }

	public static class Application
	{
		/// <summary>
		/// A settable field, so tests can switch platforms; in Unity it is a read-only property.
		/// </summary>
		public static RuntimePlatform platform = OperatingSystem.IsMacOS() ? RuntimePlatform.OSXPlayer : OperatingSystem.IsWindows() ? RuntimePlatform.WindowsPlayer : RuntimePlatform.LinuxPlayer;

		public static void OpenURL(string url)
		{
			Console.WriteLine("open URL: " + url);
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine("warning: " + message); }
		public static void LogError(object message) { Console.WriteLine("error: " + message); }
	}

	//EN MEMORIA, Y EN UN ARCHIVO CUANDO EL HOST LO NOMBRA
	public static class PlayerPrefs
	{
		public static string archivo;
		private static Dictionary<string, int> valores;

		static Dictionary<string, int> Valores()
		{
			if (valores == null)
			{
				valores = new Dictionary<string, int>();

				if (archivo != null && File.Exists(archivo))
				{
					foreach (string[] linea in File.ReadAllLines(archivo).Select(l => l.Split('=')))
					{
						valores[linea[0]] = int.Parse(linea[1]);
					}
				}
			}
			return valores;
		}

		public static int GetInt(string key, int defaultValue)
		{
			return Valores().TryGetValue(key, out int valor) ? valor : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			Valores()[key] = value;
			// Each write saves the whole file at once when archivo is named; Unity keeps changes
			// in memory until PlayerPrefs.Save or quit.
			Guardar();
		}

		public static void DeleteAll()
		{
			Valores().Clear();
			Guardar();
		}

		static void Guardar()
		{
			if (archivo != null)
			{
				File.WriteAllLines(archivo, valores.Select(v => v.Key + "=" + v.Value));
			}
		}
	}

	public class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName)
		{
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text = "";
		public Color color = new Color(1, 1, 1);
	}

	public class Image : Component
	{
		public Color color = new Color(1, 1, 1);
		public Sprite sprite;
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		//AL FINAL DEL FRAME
		public static void LoadScene(int sceneBuildIndex)
		{
			Motor.cargar = sceneBuildIndex;
		}
	}
}
