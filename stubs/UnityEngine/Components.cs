// Stand-in for the Unity engine (which can't be had here): the built-in components and assets that
// the game's scripts use. Nothing is drawn, heard or simulated: each keeps its state so that what
// plays, shows or moves can be read back. Physics is not rebuilt.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public sealed class Camera : Behaviour
	{
		public RenderTexture targetTexture;
		public CameraClearFlags clearFlags = CameraClearFlags.Skybox;

		/// <summary>The first enabled camera tagged "MainCamera".</summary>
		public static Camera main => EngineHost.ActiveObjects().Where(g => g.tag == "MainCamera")
			.Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
	}

	public sealed class Light : Behaviour
	{
		public LightShadows shadows;
		public int cullingMask = -1;
		public bool alreadyLightmapped;
	}

	public sealed class LensFlare : Behaviour { }

	public sealed class GUITexture : Behaviour
	{
		public Color color;
	}

	public sealed class AnimationState
	{
		public WrapMode wrapMode;
	}

	public sealed class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		string playing;

		/// <summary>The clip's state, or null when the Animation has no clip of that name.</summary>
		public AnimationState this[string name] => states.TryGetValue(name, out AnimationState state) ? state : null;

		/// <summary>The host gives the Animation its clips by name.</summary>
		public void AddClip(string newName) => states[newName] = new AnimationState();

		public bool Play(string animation)
		{
			if (!states.ContainsKey(animation))
			{
				Debug.LogWarning("The animation state " + animation + " could not be played because it couldn't be found!");
				return false;
			}
			playing = animation;
			return true;
		}

		public void CrossFade(string animation) => Play(animation);

		public bool IsPlaying(string name) => playing == name;
	}

	public sealed class AudioClip : Object
	{
		public float length { get; private set; }

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
			new AudioClip { name = name, length = (float)lengthSamples / frequency };

		/// <summary>A canonical WAV file: its data size over its byte rate.</summary>
		internal static AudioClip FromWav(byte[] wav) =>
			new AudioClip { length = (float)BitConverter.ToInt32(wav, 40) / BitConverter.ToInt32(wav, 28) };
	}

	public sealed class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool isPlaying { get; private set; }
		/// <summary>Every clip played, with the volume it was played at.</summary>
		public readonly List<(AudioClip clip, float volume)> played = new List<(AudioClip, float)>();

		public void Play()
		{
			played.Add((clip, volume));
			isPlaying = true;
		}

		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
			played.Add((clip, volume * volumeScale));
			isPlaying = true;
		}

		public void Stop() => isPlaying = false;

		/// <summary>Plays the clip from a new "One shot audio" object at the position.</summary>
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
		{
			GameObject oneShot = new GameObject("One shot audio");
			oneShot.transform.position = position;
			oneShot.AddComponent<AudioSource>().PlayOneShot(clip, 1f);
		}
	}

	public sealed class NavMeshAgent : Behaviour
	{
		public Vector3 destination;
	}

	public sealed class Terrain : Behaviour
	{
		public float detailObjectDensity;
		public float detailObjectDistance;
		public float treeBillboardDistance;
		public float treeDistance;
		public int treeMaximumFullLODCount;
		public float basemapDistance;

		public static Terrain activeTerrain => FindObjectOfType<Terrain>();
	}

	public class Renderer : Component
	{
		Material _material;

		public bool enabled { get; set; } = true;
		public Material material { get { return _material ?? (_material = new Material()); } set { _material = value; } }
	}

	public sealed class SkinnedMeshRenderer : Renderer { }

	public sealed class TextMesh : Component
	{
		public string text = string.Empty;
	}

	public sealed class Rigidbody : Component
	{
		public bool freezeRotation;
		public bool isKinematic;
		public Vector3 velocity;
	}

	public class Collider : Component { }

	public sealed class ParticleEmitter : Component { }

	public sealed class Material : Object
	{
		public Color color = Color.white;
	}

	public sealed class RenderTexture : Object
	{
		public readonly int width, height, depth;
		public bool useMipMap = true;
		public FilterMode filterMode = FilterMode.Bilinear;
		public int anisoLevel = 1;

		public RenderTexture(int width, int height, int depth, RenderTextureFormat format)
		{
			this.width = width;
			this.height = height;
			this.depth = depth;
		}
	}

	public sealed class TextAsset : Object
	{
		public string text { get; }

		public TextAsset(string text) { this.text = text; }
	}
}
