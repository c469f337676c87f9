// Host-side API of the Unity stand-in: plays the engine's part (scenes, assets, prefabs, frames, input).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		internal class Invocation
		{
			public MonoBehaviour owner;
			public string method;
			public float time;
		}

		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
		internal static readonly List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		internal static bool makingPrefabs;
		internal static bool loading;
		static string pendingScene;

		/// <summary>Messages logged with Debug.LogError or LogException, exceptions thrown by scripts among them.</summary>
		public static readonly List<string> errors = new List<string>();
		public static readonly List<string> log = new List<string>();
		public static string loadedScene { get; private set; }
		public static bool quitRequested { get; internal set; }
		public static RuntimePlatform platform = RuntimePlatform.WindowsPlayer;

		public static void RegisterScene(string name, Action build) { scenes[name] = build; }

		public static void RegisterResource(string path, Object asset) { resources[path] = asset; }

		/// <summary>Creates a prefab: an object outside the scene that gets no messages and is never found.</summary>
		public static GameObject Prefab(string name, params Type[] components)
		{
			makingPrefabs = true;
			try {
				return new GameObject(name, components);
			} finally {
				makingPrefabs = false;
			}
		}

		/// <summary>Creates a GameObject under a parent, in the parent's scene or prefab.</summary>
		public static GameObject Child(GameObject parent, string name, params Type[] components)
		{
			makingPrefabs = parent.transform.root.gameObject.prefab;
			GameObject go;
			try {
				go = new GameObject(name);
				go.transform.AttachTo(parent.transform);
			} finally {
				makingPrefabs = false;
			}
			foreach (Type t in components) go.AddComponent(t);
			return go;
		}

		/// <summary>Builds a scene with the same wake-up order Unity uses: every object exists before any Awake.</summary>
		public static void BuildScene(Action build)
		{
			loading = true;
			try {
				build();
			} finally {
				loading = false;
			}
			foreach (GameObject go in GameObject.all.ToArray())
				if (go.transform.parent == null) go.Activate();
		}

		public static void LoadScene(string name)
		{
			foreach (GameObject go in GameObject.all.ToArray())
				if (go.inScene && go.transform.parent == null && !go.keptOnLoad) go.DestroyNow();
			if (!scenes.TryGetValue(name, out Action build)) {
				Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been registered.");
				return;
			}
			loadedScene = name;
			RenderSettings.Reset();
			BuildScene(build);
		}

		internal static void RequestScene(string name) { pendingScene = name; }

		/// <summary>Destroys every object and forgets scenes, assets, time and input: a fresh start.</summary>
		public static void Reset()
		{
			foreach (GameObject go in GameObject.all.ToArray()) if (go.transform.parent == null) go.DestroyNow();
			GameObject.all.Clear();
			scenes.Clear();
			resources.Clear();
			destroyQueue.Clear();
			coroutines.Clear();
			invokes.Clear();
			errors.Clear();
			log.Clear();
			pendingScene = null;
			loadedScene = null;
			quitRequested = false;
			platform = RuntimePlatform.WindowsPlayer;
			Time.Reset();
			Input.Reset();
			RenderSettings.Reset();
			Physics.overlaps.Clear();
			Analytics.Analytics.events.Clear();
			Purchasing.UnityPurchasing.approvePurchases = false;
			SocialPlatforms.GameCenter.GameCenterPlatform.bannerShown = false;
			Social.Reset();
			EventSystems.EventSystem.current = null;
		}

		static IEnumerable<MonoBehaviour> Live()
		{
			return GameObject.all.Where(g => g.inScene && g.activeInHierarchy).ToList()
				.SelectMany(g => g.components.OfType<MonoBehaviour>().ToArray());
		}

		static void Call(string message)
		{
			foreach (MonoBehaviour b in Live().ToList())
				if (b && b.enabled && b.started && b.gameObject.activeInHierarchy) Messages.Send(b, message, null, false);
		}

		/// <summary>Plays one frame of dt seconds (scaled by Time.timeScale).</summary>
		public static void Step(float dt = 1f / 60f)
		{
			Time.Advance(dt);
			foreach (MonoBehaviour b in Live().ToList()) {
				if (!b || b.started || !b.enabled || !b.gameObject.activeInHierarchy) continue;
				b.started = true;
				Messages.Send(b, "Start", null, false);
			}
			if (Time.deltaTime > 0) {
				// FixedUpdate and the physics step run exactly once per frame with nonzero scaled
				// time, whatever dt is; Unity runs them zero or more times per frame to keep a
				// fixed timestep.
				Call("FixedUpdate");
				Physics.Step();
			}
			Call("Update");
			foreach (Invocation i in invokes.Where(i => Time.time >= i.time).ToList()) {
				invokes.Remove(i);
				if (i.owner) Messages.Send(i.owner, i.method, null, true);
			}
			RunCoroutines(false);
			foreach (Animator a in Object.FindObjectsOfType<Animator>()) if (a && a.enabled) a.Tick(Time.deltaTime);
			Call("LateUpdate");
			foreach (Camera cam in Object.FindObjectsOfType<Camera>()) if (cam.enabled) RenderImage(cam);
			Call("OnGUI");
			RunCoroutines(true);
			// Queued destructions happen at the very end of the frame, after OnGUI and
			// end-of-frame coroutines; Unity destroys such objects after the Update loop but
			// before rendering.
			foreach (var d in destroyQueue.Where(d => d.Value <= Time.time).ToList()) {
				destroyQueue.Remove(d);
				Object.DestroyImmediate(d.Key);
			}
			Input.EndFrame();
			if (pendingScene != null) {
				string scene = pendingScene;
				pendingScene = null;
				LoadScene(scene);
			}
		}

		/// <summary>The application goes to the background (true) or comes back (false): OnApplicationPause.</summary>
		public static void ApplicationPause(bool paused)
		{
			foreach (MonoBehaviour b in Live().ToList()) if (b) Messages.Send(b, "OnApplicationPause", paused, true);
		}

		/// <summary>Image effects: OnRenderImage(source, destination) on the camera's scripts; nothing is drawn.</summary>
		static void RenderImage(Camera cam)
		{
			foreach (MonoBehaviour b in cam.GetComponents<MonoBehaviour>()) {
				MethodInfo m = b.GetType().GetMethod("OnRenderImage", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if (m == null || !b.enabled || !b.started) continue;
				try {
					m.Invoke(b, new object[] { new RenderTexture(), new RenderTexture() });
				} catch (TargetInvocationException e) {
					Debug.LogException(e.InnerException);
				}
			}
		}

		/// <summary>Steps frames for the given number of seconds of game time.</summary>
		public static void Run(float seconds, float dt = 1f / 60f)
		{
			for (float t = 0; t < seconds; t += dt) Step(dt);
		}

		static void RunCoroutines(bool endOfFrame)
		{
			foreach (Coroutine co in coroutines.ToList()) {
				if (co.done || !co.owner || !co.owner.gameObject.activeInHierarchy) {
					co.done = true;
					continue;
				}
				if (co.Ready(endOfFrame)) co.Advance();
			}
			coroutines.RemoveAll(c => c.done);
		}
	}
}
