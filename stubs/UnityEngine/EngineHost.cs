// Stand-in for the Unity engine's player loop (UnityEngine): the frame loop, life-cycle dispatch and the host's controls (EngineHost).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Engine
	{
		internal class Invocation
		{
			internal MonoBehaviour target;
			internal string method;
			internal double at;
			internal float rate;
		}

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<KeyValuePair<Object, double>> destroys = new List<KeyValuePair<Object, double>>();
		internal static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
		internal static double time;
		internal static float deltaTime;
		internal static long frame;
		internal static string scene = "";

		static readonly Dictionary<(Type, string, bool), MethodInfo> methods = new Dictionary<(Type, string, bool), MethodInfo>();
		static readonly object missing = new object();

		static MethodInfo Find(Type type, string name, bool hasArg)
		{
			var key = (type, name, hasArg);
			if (methods.TryGetValue(key, out MethodInfo found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					int n = m.GetParameters().Length;
					if (m.Name != name || n > 1 || m.IsGenericMethodDefinition) continue;
					if (found == null || n == (hasArg ? 1 : 0)) found = m;
				}
			return methods[key] = found;
		}

		// Calls a message by name; an IEnumerator result runs as a coroutine. False when there is no such method.
		internal static bool Call(MonoBehaviour mb, string name, object arg = null, bool hasArg = false)
		{
			object r = CallFor(mb, name, arg, hasArg);
			if (r == missing) return false;
			if (r is IEnumerator e && !mb.destroyed) mb.StartCoroutine(e);
			return true;
		}

		internal static object CallFor(MonoBehaviour mb, string name, object arg, bool hasArg = true)
		{
			MethodInfo m = Find(mb.GetType(), name, hasArg);
			if (m == null) return missing;
			ParameterInfo[] ps = m.GetParameters();
			object[] args = null;
			if (ps.Length == 1)
				args = new[] { hasArg ? arg : (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) };
			try { return m.Invoke(mb, args); }
			catch (TargetInvocationException ex) { Report(ex.InnerException); }
			catch (ArgumentException ex) { Report(ex); }
			return null;
		}

		internal static void Report(Exception ex)
		{
			EngineHost.Errors.Add(ex);
			Console.WriteLine(ex.ToString());
		}

		internal static void Advance(Coroutine c)
		{
			bool more;
			try { more = c.routine.MoveNext(); }
			catch (Exception ex) { Report(ex); more = false; }
			if (!more) { c.done = true; return; }
			c.resumeFrame = frame + 1;
			c.resumeTime = c.routine.Current is WaitForSeconds w ? time + w.seconds : time;
		}

		static bool Ready(Coroutine c)
		{
			return frame >= c.resumeFrame && time + 1e-6 >= c.resumeTime;
		}

		static void Each(string message, Func<MonoBehaviour, bool> when)
		{
			foreach (MonoBehaviour mb in behaviours.ToArray())
				if (!mb.destroyed && when(mb)) Call(mb, message);
		}

		internal static void Step(float dt)
		{
			frame++;
			time += dt;
			deltaTime = dt;
			Input.NextFrame();
			foreach (AsyncOperation op in loads.ToArray())
			{
				// An async load here gains 0.3 progress per step and swaps the scene on the fourth
				// step. In Unity the pace follows the actual loading.
				if (op.progress < 0.9f - 1e-4f) { op.progress = Math.Min(0.9f, op.progress + 0.3f); continue; }
				loads.Remove(op);
				LoadScene(op.scene);
				op.progress = 1f;
			}
			for (bool any = true; any;)
			{
				any = false;
				foreach (MonoBehaviour mb in behaviours.ToArray())
					if (!mb.destroyed && mb.isOn && !mb.started)
					{
						mb.started = any = true;
						Call(mb, "Start");
					}
			}
			// FixedUpdate runs exactly once per step here. Unity runs it on a fixed timestep,
			// which can be zero or several times in one frame.
			Each("FixedUpdate", mb => mb.isOn && mb.started);
			Each("Update", mb => mb.isOn && mb.started);
			foreach (Invocation i in invokes.ToArray())
			{
				if (i.at > time + 1e-6 || !invokes.Contains(i)) continue;
				if (i.target.destroyed) { invokes.Remove(i); continue; }
				if (i.rate > 0f) i.at += i.rate; else invokes.Remove(i);
				if (!Call(i.target, i.method, null))
					Debug.LogError("Trying to Invoke method: " + i.target.GetType().Name + "." + i.method + " couldn't be called.");
			}
			foreach (Coroutine c in coroutines.ToArray())
				if (!c.done && Ready(c)) Advance(c);
			coroutines.RemoveAll(c => c.done);
			Each("LateUpdate", mb => mb.isOn && mb.started);
			foreach (var d in destroys.ToArray())
				if (d.Value <= time + 1e-6)
				{
					destroys.Remove(d);
					DestroyNow(d.Key);
				}
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			if (obj is GameObject go)
			{
				foreach (Component c in go.components.ToArray())
					if (c is MonoBehaviour mb) Retire(mb);
				foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
				if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
				foreach (Component c in go.components) c.destroyed = true;
				go.destroyed = true;
				objects.Remove(go);
				return;
			}
			// Destroying a Transform is silently ignored here, while Unity refuses it and logs an
			// error.
			if (obj is Transform) return;
			if (obj is Component comp)
			{
				if (comp is MonoBehaviour mb) Retire(mb);
				comp.destroyed = true;
				comp.gameObject.components.Remove(comp);
				return;
			}
			obj.destroyed = true;
		}

		static void Retire(MonoBehaviour mb)
		{
			if (mb.isOn) { mb.isOn = false; Call(mb, "OnDisable"); }
			if (mb.awoken) Call(mb, "OnDestroy");
			mb.StopAllCoroutines();
			behaviours.Remove(mb);
			invokes.RemoveAll(i => i.target == mb);
		}

		internal static void LoadScene(string name)
		{
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed && go.transform.parent == null && !go.keep) DestroyNow(go);
			scene = name;
			EngineHost.SceneBuilder?.Invoke(name);
			foreach (MonoBehaviour mb in behaviours.ToArray())
				if (!mb.destroyed && mb.gameObject.activeInHierarchy) Call(mb, "OnLevelWasLoaded", 0, true);
		}
	}

	public static class EngineHost
	{
		public static Action<string> SceneBuilder;
		public static List<string> OpenedUrls = new List<string>();
		public static bool Quit;
		// Exceptions thrown by scripts during engine calls: logged and kept here, the frame goes on as in the engine.
		public static List<Exception> Errors = new List<Exception>();

		public static void Reset()
		{
			// As when the player quits: OnDisable and OnDestroy run, so static subscriptions are let go.
			foreach (GameObject go in Engine.objects.ToArray())
				if (!go.destroyed && go.transform.parent == null) Engine.DestroyNow(go);
			foreach (GameObject go in Engine.objects)
			{
				go.destroyed = true;
				foreach (Component c in go.components) c.destroyed = true;
			}
			Engine.objects.Clear();
			Engine.behaviours.Clear();
			Engine.invokes.Clear();
			Engine.coroutines.Clear();
			Engine.destroys.Clear();
			Engine.loads.Clear();
			Engine.time = 0;
			Engine.deltaTime = 0f;
			Engine.scene = "";
			PlayerPrefs.DeleteAll();
			Input.Clear();
			Random.rng = new System.Random(1);
			OpenedUrls.Clear();
			Errors.Clear();
			SceneBuilder = null;
			Quit = false;
		}

		public static void Step(float dt = 1f / 60f) { Engine.Step(dt); }

		public static void Run(float seconds, float dt = 1f / 60f)
		{
			double end = Engine.time + seconds - 1e-6;
			while (Engine.time < end) Engine.Step(dt);
		}

		// Loads a scene at once, as a scene load started by the engine itself.
		public static void LoadScene(string name) { Engine.LoadScene(name); }

		public static void Click(GameObject go)
		{
			foreach (string m in new[] { "OnMouseDown", "OnMouseUp", "OnMouseUpAsButton" })
				go.SendMessage(m, null, false, SendMessageOptions.DontRequireReceiver);
		}

		// The application goes to the background (true) or comes back (false): OnApplicationPause on active scripts.
		public static void ApplicationPause(bool paused)
		{
			foreach (MonoBehaviour mb in Engine.behaviours.ToArray())
				if (!mb.destroyed && mb.gameObject.activeInHierarchy) Engine.Call(mb, "OnApplicationPause", paused, true);
		}

		public static void SetKey(KeyCode key, bool down) { Input.SetKey(key, down); }
		public static void SetAxis(string name, float value) { Input.axes[name] = value; }
		// under: the object under the pointer, which Physics.Raycast hits.
		public static void SetMouse(Vector3 position, bool button0, GameObject under = null) { Input.nextMouse = position; Input.nextButton = button0; Input.nextPointed = under; }
		public static void SetTouches(params Touch[] touches) { Input.nextTouches = touches; }
	}
}
