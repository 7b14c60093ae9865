// Stand-in for the Unity engine (UnityEngine): the host API (frame loop, scenes, prefabs, resources, input) and the object life cycle.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Engine
	{
		public static Action<string> Log = Console.WriteLine;

		internal static double time, realtime;
		internal static float deltaTime, timeScale = 1f;
		internal static int frameCount;
		internal static bool inFrame;
		/// <summary>
		/// The screen stays 960 by 640 until the host calls SetScreen, whereas Unity reports the
		/// real window size.
		/// </summary>
		internal static int screenW = 960, screenH = 640;
		internal static Vector3 mouse;
		internal static HashSet<KeyCode> keysDown = new HashSet<KeyCode>(), keysNext = new HashSet<KeyCode>();
		internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		internal static string levelName = "";

		internal static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static readonly List<MonoBehaviour> pendingStart = new List<MonoBehaviour>();
		static readonly List<(Object obj, double due)> destroys = new List<(Object, double)>();
		static readonly List<Action> loads = new List<Action>();
		static List<GameObject> built = new List<GameObject>();
		static int building;
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly Dictionary<int, string> sceneNames = new Dictionary<int, string>();
		internal static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();

		// ---- host API ----
		public static void RegisterScene(string name, int index, Action build) { scenes[name] = build; sceneNames[index] = name; }
		public static GameObject Prefab(GameObject go)
		{
			bool was = go.activeInHierarchy;
			go.asset = true;
			if (was) Deactivate(go);
			return go;
		}
		public static void RegisterResource(string path, Object asset)
		{
			if (asset is GameObject g && !g.asset) Prefab(g);
			resources[path] = asset;
		}
		public static void PressKey(KeyCode k) => keysNext.Add(k);
		public static void SetAxis(string name, float v) => axes[name] = v;
		public static void SetMouse(Vector3 pos) => mouse = pos;
		public static void SetScreen(int w, int h) { screenW = w; screenH = h; }
		/// <summary>
		/// The pause message goes out only when the host calls this method, whereas Unity sends it
		/// when the platform pauses or resumes the application.
		/// </summary>
		public static void Pause(bool pause)
		{
			foreach (var mb in behaviours.ToArray())
				if (!mb.destroyed && mb.go.activeInHierarchy) Messages.Send(mb, "OnApplicationPause", pause);
		}

		public static void Step(float dt)
		{
			if (inFrame) throw new InvalidOperationException("Engine.Step called inside a frame");
			inFrame = true;
			try
			{
				Compact();
				frameCount++;
				// Both clocks advance only by the dt that the host passes to Step, whereas Unity
				// measures the wall time that passes between frames.
				realtime += dt;
				deltaTime = dt * timeScale;
				time += deltaTime;
				keysDown = keysNext; keysNext = new HashSet<KeyCode>();
				RunStarts();
				foreach (var mb in behaviours.ToArray()) if (Runs(mb)) Messages.Call(mb, Messages.Of(mb).Update);
				Coroutines.Tick(false);
				Systems.Tick(deltaTime);
				foreach (var mb in behaviours.ToArray()) if (Runs(mb)) Messages.Call(mb, Messages.Of(mb).LateUpdate);
				Coroutines.Tick(true);
				FlushDestroys();
				while (loads.Count > 0) { var l = loads[0]; loads.RemoveAt(0); l(); }
			}
			finally { inFrame = false; keysDown.Clear(); }
		}

		public static void Reset()
		{
			inFrame = false;
			foreach (var go in objects.ToArray()) if (go.transform.parent == null) DestroyNow(go);
			foreach (var go in objects) { go.destroyed = true; foreach (var c in go.comps) c.destroyed = true; }
			foreach (var c in Coroutines.running) c.done = true;
			Coroutines.running.Clear();
			objects.Clear(); behaviours.Clear(); pendingStart.Clear(); destroys.Clear(); loads.Clear(); built.Clear();
			building = 0;
			scenes.Clear(); sceneNames.Clear(); resources.Clear();
			time = realtime = 0; deltaTime = 0f; timeScale = 1f; frameCount = 0;
			keysDown.Clear(); keysNext.Clear(); axes.Clear(); mouse = Vector3.zero;
			screenW = 960; screenH = 640; levelName = "";
			Systems.Reset();
		}

		internal static IEnumerable<T> Live<T>() where T : Component => LiveObjects().SelectMany(go => go.GetComponents<T>());
		internal static List<GameObject> LiveObjects() => objects.FindAll(go => !go.destroyed && go.activeInHierarchy);

		internal static void Report(Exception e, Component where, string what) =>
			Log("Exception in " + (where != null ? where.GetType().Name + "." : "") + what + ": " + e);

		// ---- life cycle ----
		static bool Runs(MonoBehaviour mb) => !mb.destroyed && mb.started && mb.m_enabled && mb.go.activeInHierarchy;

		static void Compact()
		{
			objects.RemoveAll(g => g.destroyed);
			behaviours.RemoveAll(b => b.destroyed);
		}

		internal static void Register(GameObject go)
		{
			objects.Add(go);
			if (building > 0) built.Add(go);
		}
		internal static void Track(Component c)
		{
			if (c is MonoBehaviour mb) behaviours.Add(mb);
		}
		internal static void Added(Component c)
		{
			Track(c);
			if (c is MonoBehaviour mb)
			{
				if (building > 0) built.Add(c.go);
				else Wake(mb);
			}
		}
		internal static void Activated(GameObject go)
		{
			if (building > 0) built.Add(go); else WakeTree(go);
		}
		// The whole subtree is gathered first: an Awake that re-parents a child elsewhere still wakes it.
		static void WakeTree(GameObject go)
		{
			var all = new List<GameObject>();
			Gather(go, all, true);
			foreach (var g in all)
				foreach (var c in g.comps.ToArray()) if (c is MonoBehaviour mb) Wake(mb);
		}
		internal static void Wake(MonoBehaviour mb)
		{
			if (mb.destroyed || !mb.go.activeInHierarchy) return;
			var life = Messages.Of(mb);
			if (!mb.awoken)
			{
				mb.awoken = true;
				Messages.Call(mb, life.Awake);
				if (mb.destroyed || !mb.go.activeInHierarchy) return;
			}
			if (mb.m_enabled && !mb.enableSent)
			{
				mb.enableSent = true;
				if (!mb.started) pendingStart.Add(mb);
				Messages.Call(mb, life.OnEnable);
			}
		}
		internal static void Disable(MonoBehaviour mb, bool stopRoutines)
		{
			if (stopRoutines) mb.StopAllCoroutines();
			if (!mb.enableSent) return;
			mb.enableSent = false;
			Messages.Call(mb, Messages.Of(mb).OnDisable);
		}
		internal static void Deactivate(GameObject go)
		{
			foreach (var c in go.comps.ToArray()) if (c is MonoBehaviour mb) Disable(mb, true);
			foreach (var ch in go.transform.children.ToArray()) if (ch.gameObject.activeSelf) Deactivate(ch.gameObject);
		}
		static void RunStarts()
		{
			while (pendingStart.Count > 0)
			{
				var list = pendingStart.ToArray();
				pendingStart.Clear();
				foreach (var mb in list)
				{
					if (mb.started || mb.destroyed || !mb.enableSent || !mb.go.activeInHierarchy) continue;
					mb.started = true;
					if (Messages.Call(mb, Messages.Of(mb).Start) is IEnumerator it) Coroutines.Start(mb, it, "Start");
				}
			}
		}

		// ---- destroy ----
		internal static void QueueDestroy(Object obj, float t) => destroys.Add((obj, time + t));
		// Destroys run at the end of the frame they are due in; those asked for between frames (host input) at the end of the next.
		static void FlushDestroys()
		{
			for (int guard = 0; guard < 100; guard++)
			{
				var due = destroys.FindAll(d => d.due <= time + 1e-5);
				if (due.Count == 0) break;
				destroys.RemoveAll(d => d.due <= time + 1e-5);
				foreach (var d in due) DestroyNow(d.obj);
			}
		}

		static void Gather(GameObject go, List<GameObject> all, bool activeOnly = false)
		{
			if (activeOnly && !go.activeInHierarchy) return;
			all.Add(go);
			foreach (var ch in go.transform.children) Gather(ch.gameObject, all, activeOnly);
		}
		internal static void DestroyNow(Object obj)
		{
			if (!obj) return;
			if (obj is GameObject go)
			{
				var all = new List<GameObject>();
				Gather(go, all);
				foreach (var g in all) foreach (var c in g.comps.ToArray()) if (c is MonoBehaviour mb) Disable(mb, true);
				foreach (var g in all)
					foreach (var c in g.comps.ToArray())
						if (c is MonoBehaviour mb && mb.awoken && !mb.destroyed) Messages.Call(mb, Messages.Of(mb).OnDestroy);
				foreach (var g in all) { g.destroyed = true; foreach (var c in g.comps) c.destroyed = true; }
				go.transform.p?.children.Remove(go.transform);
			}
			else if (obj is Transform) Debug.LogError("Can't destroy Transform component of '" + obj.name + "'.");
			else if (obj is Component c)
			{
				if (c is MonoBehaviour mb)
				{
					Disable(mb, true);
					if (mb.awoken) Messages.Call(mb, Messages.Of(mb).OnDestroy);
				}
				c.destroyed = true;
				c.go.comps.Remove(c);
			}
			else obj.destroyed = true;
		}

		// ---- scenes ----
		internal static AsyncOperation Load(string name, int index, bool additive)
		{
			if (name == null) sceneNames.TryGetValue(index, out name);
			if (name == null || !scenes.TryGetValue(name, out var scene))
			{
				Debug.LogError("Level '" + (name ?? index.ToString()) + "' couldn't be loaded because it has not been added to the build settings.");
				return null;
			}
			var op = new AsyncOperation();
			Action load = () =>
			{
				FlushDestroys();
				if (!additive)
				{
					foreach (var go in objects.ToArray())
						if (!go.destroyed && !go.asset && !go.keep && go.transform.parent == null) DestroyNow(go);
					Compact();
					levelName = name;
				}
				building++;
				try { scene(); }
				finally { building--; }
				if (building == 0)
				{
					var list = built; built = new List<GameObject>();
					foreach (var go in list) if (!go.destroyed) WakeTree(go);
				}
				op.isDone = true;
			};
			loads.Add(load);
			return op;
		}
	}
}
