// Stand-in for the Unity engine (which can't be had here): its static services. Settings that the
// scripts write are plain values; the renderer is not rebuilt, so what would draw only keeps what it
// is given. Resources are read from the game's Resources folder copied beside the build.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Application
	{
		public static int targetFrameRate = -1;

		/// <summary>Loads a level named in EngineHost.levels over the next frame; an unknown name throws.</summary>
		public static AsyncOperation LoadLevelAsync(string levelName) => EngineHost.LoadLevelAsync(levelName);
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
		public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
		public static void LogError(object message) => Console.Error.WriteLine("Error: " + message);
	}

	public static class DynamicGI
	{
		/// <summary>Would rebuild the ambient lighting; the renderer is not rebuilt.</summary>
		public static void UpdateEnvironment() { }
	}

	public static class Input
	{
		/// <summary>The buttons the host holds down.</summary>
		public static readonly HashSet<string> heldButtons = new HashSet<string>();

		public static bool GetButton(string buttonName) => heldButtons.Contains(buttonName);
	}

	public static class QualitySettings
	{
		public static int antiAliasing;
		public static int masterTextureLimit;
		public static int shadowCascades;
		public static ShadowProjection shadowProjection;
		public static float shadowDistance;
	}

	public static class Random
	{
		static System.Random random = new System.Random();

		public static void InitState(int seed) => random = new System.Random(seed);

		/// <summary>The maximum is excluded.</summary>
		public static int Range(int min, int max) => max > min ? random.Next(min, max) : min;

		/// <summary>Both ends are included.</summary>
		public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
	}

	public static class RenderSettings
	{
		public static Color ambientLight;
		public static Material skybox;
		public static Rendering.AmbientMode ambientMode;
		public static bool fog;
	}

	public static class Resources
	{
		static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		/// <summary>
		/// Finds the file whose path below the Resources folder, without its last extension, is the
		/// given path: a .wav file loads as an AudioClip, any other as a TextAsset; null when none.
		/// </summary>
		public static Object Load(string path)
		{
			if (loaded.TryGetValue(path, out Object asset))
			{
				return asset;
			}
			string folder = EngineHost.resourcesFolder;
			string file = !Directory.Exists(folder) ? null : Directory.EnumerateFiles(folder, "*", SearchOption.AllDirectories)
				.FirstOrDefault(f => Path.ChangeExtension(Path.GetRelativePath(folder, f), null).Replace('\\', '/') == path);
			if (file == null)
			{
				return null;
			}
			asset = Path.GetExtension(file) == ".wav" ? AudioClip.FromWav(File.ReadAllBytes(file)) : new TextAsset(File.ReadAllText(file));
			asset.name = Path.GetFileNameWithoutExtension(file);
			return loaded[path] = asset;
		}

		/// <summary>Lets go of a loaded asset: the next Load reads it again.</summary>
		public static void UnloadAsset(Object assetToUnload)
		{
			foreach (string path in loaded.Where(p => ReferenceEquals(p.Value, assetToUnload)).Select(p => p.Key).ToList())
			{
				loaded.Remove(path);
			}
		}

		public static AsyncOperation UnloadUnusedAssets()
		{
			loaded.Clear();
			return new AsyncOperation();
		}
	}

	public static class Screen
	{
		public static int width = 1920;
		public static int height = 1080;

		public static void SetResolution(int width, int height, bool fullscreen)
		{
			Screen.width = width;
			Screen.height = height;
		}

		public static void SetResolution(int width, int height, bool fullscreen, int preferredRefreshRate) => SetResolution(width, height, fullscreen);
	}

	public static class Shader
	{
		public static int globalMaximumLOD = int.MaxValue;
	}

	public static class StaticBatchingUtility
	{
		/// <summary>What the last Combine was given; the renderer is not rebuilt.</summary>
		public static GameObject[] combined;
		public static GameObject combinedRoot;

		public static void Combine(GameObject[] gos, GameObject staticBatchRoot)
		{
			combined = gos;
			combinedRoot = staticBatchRoot;
		}
	}

	public static class SystemInfo
	{
		internal const string defaultVendor = "Stand-in";
		internal const string defaultVersion = "OpenGL 4.5 (stand-in)";

		/// <summary>The device strings; the host may set them.</summary>
		public static string graphicsDeviceVendor = defaultVendor;
		public static string graphicsDeviceVersion = defaultVersion;
	}

	public static class Time
	{
		public static float time;
		public static float deltaTime;
		public static float fixedDeltaTime = 0.02f;
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForFixedUpdate : YieldInstruction { }

	public class AsyncOperation : YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal System.Collections.IEnumerator routine;
		internal bool done;
		internal object waitFor;
		internal int frame;
		internal float resumeAt;
	}
}
