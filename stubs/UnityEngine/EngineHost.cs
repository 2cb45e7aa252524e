// Stand-in for the Unity engine (which can't be had here): the host side. It runs the scripts the
// way Unity's player does (Awake/OnEnable when an object wakes, Start before the first Update,
// FixedUpdate per fixed step, Update, Invoke, coroutines, level loads, messages) and gives the start
// program and the tests the host's part: build a scene, run frames, reset between runs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineHost
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<(MonoBehaviour owner, string method, float time)> invokes = new List<(MonoBehaviour, string, float)>();
		static readonly List<int> loads = new List<int>();
		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
		static List<Behaviour> pendingWake;
		static float fixedTimeLeft;

		/// <summary>The level names of the build, by index, that Application.LoadLevelAsync knows.</summary>
		public static readonly List<string> levels = new List<string>();
		/// <summary>The game's Resources folder, as copied beside the build.</summary>
		static readonly string defaultResourcesFolder = Path.Combine(AppContext.BaseDirectory, "Resources");
		public static string resourcesFolder = defaultResourcesFolder;
		public static int frameCount { get; private set; }

		/// <summary>
		/// Builds a scene as Unity loads one: the objects made inside build get their field values
		/// first and are woken afterwards, in the order their components were added.
		/// </summary>
		public static void BuildScene(Action build)
		{
			pendingWake = new List<Behaviour>();
			try
			{
				build();
			}
			finally
			{
				List<Behaviour> woken = pendingWake;
				pendingWake = null;
				foreach (Behaviour b in woken.Where(b => !b.destroyed && b.gameObject.activeInHierarchy))
				{
					Wake(b);
				}
			}
		}

		/// <summary>Runs one frame of deltaTime seconds.</summary>
		public static void Frame(float deltaTime = 0.02f)
		{
			frameCount++;
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			FinishLoads();
			ForLive(m => { if (!m.started) { m.started = true; Call(m, "Start"); } });
			for (fixedTimeLeft += deltaTime; fixedTimeLeft >= Time.fixedDeltaTime - 1e-6f; fixedTimeLeft -= Time.fixedDeltaTime)
			{
				ForLive(m => { if (m.started) Call(m, "FixedUpdate"); });
				RunCoroutines(true);
			}
			ForLive(m => { if (m.started) Call(m, "Update"); });
			DG.Tweening.DOTween.Step(deltaTime);
			foreach (var invoke in invokes.Where(i => i.time <= Time.time).ToList())
			{
				invokes.Remove(invoke);
				if (!invoke.owner.destroyed)
				{
					Call(invoke.owner, invoke.method);
				}
			}
			RunCoroutines(false);
		}

		/// <summary>Runs frames of 0.02 s for the given game time.</summary>
		public static void Run(float seconds)
		{
			for (int i = (int)Math.Round(seconds / 0.02f); i > 0; i--)
			{
				Frame();
			}
		}

		/// <summary>Destroys every object and puts the engine, its settings and the stand-ins back as at start.</summary>
		public static void Reset()
		{
			foreach (GameObject g in objects.Where(g => g.transform.parent == null).ToList())
			{
				Destroy(g);
			}
			objects.Clear();
			coroutines.Clear();
			invokes.Clear();
			loads.Clear();
			levels.Clear();
			resourcesFolder = defaultResourcesFolder;
			pendingWake = null;
			frameCount = 0;
			fixedTimeLeft = 0f;
			Time.time = 0f;
			Time.deltaTime = 0f;
			Time.fixedDeltaTime = 0.02f;
			Screen.width = 1920;
			Screen.height = 1080;
			SystemInfo.graphicsDeviceVendor = SystemInfo.defaultVendor;
			SystemInfo.graphicsDeviceVersion = SystemInfo.defaultVersion;
			Input.heldButtons.Clear();
			Application.targetFrameRate = -1;
			QualitySettings.antiAliasing = 0;
			QualitySettings.masterTextureLimit = 0;
			QualitySettings.shadowCascades = 0;
			QualitySettings.shadowProjection = ShadowProjection.CloseFit;
			QualitySettings.shadowDistance = 0f;
			RenderSettings.fog = false;
			RenderSettings.skybox = null;
			RenderSettings.ambientMode = Rendering.AmbientMode.Skybox;
			RenderSettings.ambientLight = default(Color);
			Shader.globalMaximumLOD = int.MaxValue;
			StaticBatchingUtility.combined = null;
			StaticBatchingUtility.combinedRoot = null;
			Resources.UnloadUnusedAssets();
			DG.Tweening.DOTween.tweens.Clear();
			UIToggle.current = null;
			Unibiller.Reset();
			UnityEngine.Advertisements.Advertisement.isInitialized = false;
			GameServer.Reset();
		}

		internal static IEnumerable<GameObject> ActiveObjects() => objects.Where(g => g.activeInHierarchy).ToList();

		static void ForLive(Action<MonoBehaviour> run)
		{
			foreach (MonoBehaviour m in ActiveObjects().SelectMany(g => g.components).OfType<MonoBehaviour>().ToList())
			{
				if (!m.destroyed && m.enabled && m.gameObject.activeInHierarchy)
				{
					run(m);
				}
			}
		}

		internal static void Wake(Behaviour b)
		{
			if (pendingWake != null)
			{
				if (!pendingWake.Contains(b))
				{
					pendingWake.Add(b);
				}
				return;
			}
			if (!b.awoken)
			{
				b.awoken = true;
				Call(b, "Awake");
			}
			if (b.enabled && !b.destroyed && b.gameObject.activeInHierarchy)
			{
				Call(b, "OnEnable");
			}
		}

		internal static void ActiveChanged(GameObject g)
		{
			foreach (Behaviour b in g.components.OfType<Behaviour>().ToList())
			{
				if (g.activeInHierarchy)
				{
					Wake(b);
				}
				else if (b.awoken && b.enabled)
				{
					Call(b, "OnDisable");
				}
			}
		}

		internal static void Destroy(GameObject root)
		{
			List<GameObject> tree = root.transform.Subtree().ToList();
			List<bool> active = tree.Select(g => g.activeInHierarchy).ToList();
			for (int i = 0; i < tree.Count; i++)
			{
				foreach (Behaviour b in tree[i].components.OfType<Behaviour>().ToList())
				{
					Unwake(b, active[i]);
				}
			}
			foreach (GameObject g in tree)
			{
				g.components.ForEach(c => c.destroyed = true);
				g.destroyed = true;
				objects.Remove(g);
			}
			root.transform.parent?.children.Remove(root.transform);
		}

		static void Unwake(Behaviour b, bool active)
		{
			if (b.awoken)
			{
				if (active && b.enabled)
				{
					Call(b, "OnDisable");
				}
				Call(b, "OnDestroy");
			}
		}

		internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject source = original as GameObject;
			if (source == null)
			{
				return original.CloneAsset();
			}
			GameObject copy = Clone(source, null);
			copy.name = source.name + "(Clone)";
			if (position.HasValue)
			{
				copy.transform.position = position.Value;
				copy.transform.rotation = rotation.Value;
			}
			foreach (GameObject g in copy.transform.Subtree().Where(g => g.activeInHierarchy))
			{
				ActiveChanged(g);
			}
			return copy;
		}

		static GameObject Clone(GameObject source, Transform parent)
		{
			GameObject copy = new GameObject(source.name) { tag = source.tag, _activeSelf = source._activeSelf };
			copy.transform.parent = parent;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			copy.transform.localScale = source.transform.localScale;
			foreach (Component c in source.components.Where(c => !(c is Transform)))
			{
				Component n = (Component)Activator.CreateInstance(c.GetType());
				n.gameObject = copy;
				// Every field the script type declares is copied as it stands, private and
				// NonSerialized ones included. A field pointing at an object inside the copied
				// tree still points at the original. Unity's Instantiate copies only serialized
				// fields and points such references at the copies.
				foreach (FieldInfo field in ScriptFields(c.GetType()))
				{
					field.SetValue(n, field.GetValue(c));
				}
				if (c is Behaviour b)
				{
					((Behaviour)n).enabled = b.enabled;
				}
				copy.components.Add(n);
			}
			foreach (Transform child in source.transform.children)
			{
				Clone(child.gameObject, copy.transform);
			}
			return copy;
		}

		/// <summary>The fields a component type declares below the engine's base classes.</summary>
		static IEnumerable<FieldInfo> ScriptFields(Type type)
		{
			for (; type != typeof(MonoBehaviour) && type != typeof(Behaviour) && type != typeof(Component); type = type.BaseType)
			{
				foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					yield return field;
				}
			}
		}

		/// <summary>The script's own method, public or not, declared anywhere down to MonoBehaviour.</summary>
		static MethodInfo FindMethod(Type type, string name, Func<ParameterInfo[], bool> fits)
		{
			for (; type != null && type != typeof(MonoBehaviour); type = type.BaseType)
			{
				MethodInfo method = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == name && fits(m.GetParameters()));
				if (method != null)
				{
					return method;
				}
			}
			return null;
		}

		/// <summary>Calls a message on a script if it has it; what the script throws is logged, as Unity does.</summary>
		internal static void Call(Behaviour target, string name, params object[] args)
		{
			if (!(target is MonoBehaviour))
			{
				return;
			}
			var key = (target.GetType(), name, args.Length);
			if (!methods.TryGetValue(key, out MethodInfo method))
			{
				method = methods[key] = FindMethod(target.GetType(), name, p => p.Length == args.Length);
			}
			Invoke(target, method, args);
		}

		static void Invoke(Object target, MethodInfo method, object[] args)
		{
			try
			{
				method?.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogError(e.InnerException);
			}
		}

		/// <summary>Calls the method on every script of the targets; with no receiver at all it logs an error, as Unity does.</summary>
		internal static void SendMessage(IEnumerable<GameObject> targets, string name, bool hasValue, object value)
		{
			bool received = false;
			foreach (MonoBehaviour m in targets.SelectMany(t => t.components).OfType<MonoBehaviour>().ToList())
			{
				MethodInfo method = hasValue ? FindMethod(m.GetType(), name, p => p.Length == 1 && (value == null ? !p[0].ParameterType.IsValueType : p[0].ParameterType.IsInstanceOfType(value))) : null;
				object[] args = method != null ? new[] { value } : new object[0];
				method = method ?? FindMethod(m.GetType(), name, p => p.Length == 0);
				if (method != null)
				{
					received = true;
					Invoke(m, method, args);
				}
			}
			if (!received)
			{
				Debug.LogError("SendMessage " + name + " has no receiver!");
			}
		}

		internal static void Invoke(MonoBehaviour owner, string method, float delay) => invokes.Add((owner, method, Time.time + delay));

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine coroutine = new Coroutine { owner = owner, routine = routine };
			Step(coroutine);
			if (!coroutine.done)
			{
				coroutines.Add(coroutine);
			}
			return coroutine;
		}

		static void Step(Coroutine c)
		{
			try
			{
				c.done = !c.routine.MoveNext();
			}
			catch (Exception e)
			{
				Debug.LogError(e);
				c.done = true;
			}
			c.waitFor = c.done ? null : c.routine.Current;
			c.frame = frameCount;
			c.resumeAt = c.waitFor is WaitForSeconds wait ? Time.time + wait.seconds : 0f;
		}

		static void RunCoroutines(bool fixedStep)
		{
			foreach (Coroutine c in coroutines.ToList())
			{
				if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy)
				{
					c.done = true;
				}
				else if (fixedStep ? c.waitFor is WaitForFixedUpdate : Ready(c))
				{
					Step(c);
				}
			}
			coroutines.RemoveAll(c => c.done);
		}

		static bool Ready(Coroutine c)
		{
			switch (c.waitFor)
			{
				case WaitForFixedUpdate _: return false;
				case WaitForSeconds _: return Time.time >= c.resumeAt;
				// Any other yielded value resumes on the next frame, a Coroutine or an
				// AsyncOperation included. Unity instead waits until that coroutine ends or that
				// operation is done.
				default: return frameCount > c.frame;
			}
		}

		internal static AsyncOperation LoadLevelAsync(string name)
		{
			int index = levels.IndexOf(name);
			if (index < 0)
			{
				throw new ArgumentException("Level '" + name + "' couldn't be loaded because it has not been added to the build settings");
			}
			loads.Add(index);
			return new AsyncOperation();
		}

		/// <summary>A level load unloads every object not kept with DontDestroyOnLoad, then tells the rest.</summary>
		static void FinishLoads()
		{
			foreach (int level in loads.ToList())
			{
				loads.Remove(level);
				foreach (GameObject g in objects.Where(g => g.transform.parent == null && !g.persistent).ToList())
				{
					Destroy(g);
				}
				ForLive(m => Call(m, "OnLevelWasLoaded", level));
			}
		}
	}
}
