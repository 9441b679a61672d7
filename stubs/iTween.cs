// Stand-in for iTween (Pixelplacement's tween library, global namespace, with the game's extra ease types springnew
// and springnewout): each call adds an iTween component to the object; its Update moves, scales, rotates, punches,
// fades (Renderer.material alpha, children too) or sets an AudioSource volume over the frames the host runs, after
// "delay", for "time" (default 1 s); loops or ping-pongs; then sends "oncomplete" (with "oncompleteparams") to
// "oncompletetarget" or its own object and removes itself. Keys in any case; a newer tween of the same kind replaces
// a running one when it starts, as in iTween.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { easeInOutQuad, easeOutSine, easeInOutSine, easeOutExpo, easeInBack, easeOutBack, linear, spring, springnew, springnewout }
	public enum LoopType { none, loop, pingPong }

	Hashtable args;
	string type, method;
	float time, delay, runningTime, percentage, startAt, fromF, toF;
	bool running, reverse, looping, isLocal, disposed;
	EaseType easeType;
	LoopType loopType;
	Vector3 from, to;
	Vector3[] path;
	Renderer rend;
	AudioSource audioSource;

	/// <summary>
	/// An odd argument count is accepted here, and the last key with no value is dropped, while
	/// iTween logs an error and returns null.
	/// </summary>
	public static Hashtable Hash(params object[] args)
	{
		Hashtable h = new Hashtable(args.Length / 2);
		for (int i = 0; i + 1 < args.Length; i += 2)
			h[args[i]] = args[i + 1];
		return h;
	}

	public static void MoveTo(GameObject target, Vector3 position, float time)
	{
		MoveTo(target, Hash("position", position, "time", time));
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		Launch(target, Clean(args), "move", "to");
	}

	public static void MoveFrom(GameObject target, Hashtable args)
	{
		args = Clean(args);
		Transform t = target.transform;
		bool local = IsLocal(args);
		Vector3 now = local ? t.localPosition : t.position;
		Vector3 start = Target(args, "position", now);
		if (local) t.localPosition = start; else t.position = start;
		args["position"] = now;
		Launch(target, args, "move", "to");
	}

	public static void ScaleTo(GameObject target, Vector3 scale, float time)
	{
		ScaleTo(target, Hash("scale", scale, "time", time));
	}

	public static void ScaleTo(GameObject target, Hashtable args)
	{
		Launch(target, Clean(args), "scale", "to");
	}

	public static void ScaleFrom(GameObject target, Hashtable args)
	{
		args = Clean(args);
		Vector3 now = target.transform.localScale;
		target.transform.localScale = Target(args, "scale", now);
		args["scale"] = now;
		Launch(target, args, "scale", "to");
	}

	public static void ScaleBy(GameObject target, Hashtable args)
	{
		Launch(target, Clean(args), "scale", "by");
	}

	public static void RotateTo(GameObject target, Hashtable args)
	{
		Launch(target, Clean(args), "rotate", "to");
	}

	public static void RotateBy(GameObject target, Hashtable args)
	{
		Launch(target, Clean(args), "rotate", "by");
	}

	public static void PunchScale(GameObject target, Vector3 amount, float time)
	{
		PunchScale(target, Hash("amount", amount, "time", time));
	}

	public static void PunchScale(GameObject target, Hashtable args)
	{
		Launch(target, Clean(args), "punch", "scale");
	}

	public static void FadeTo(GameObject target, float alpha, float time)
	{
		FadeTo(target, Hash("alpha", alpha, "time", time));
	}

	public static void FadeTo(GameObject target, Hashtable args)
	{
		Fade(target, Clean(args), false);
	}

	public static void FadeFrom(GameObject target, Hashtable args)
	{
		Fade(target, Clean(args), true);
	}

	public static void AudioTo(GameObject target, Hashtable args)
	{
		args = Clean(args);
		if (!args.Contains("easetype")) args["easetype"] = EaseType.linear;
		Launch(target, args, "audio", "to");
	}

	public static void Stop(GameObject target)
	{
		foreach (iTween item in target.GetComponents<iTween>())
			item.Dispose();
	}

	public static void Resume(GameObject target)
	{
		foreach (iTween item in target.GetComponents<iTween>())
			item.enabled = true;
	}

	static void Fade(GameObject target, Hashtable args, bool fromNow)
	{
		if (args.Contains("alpha")) { args["a"] = args["alpha"]; args.Remove("alpha"); }
		foreach (Transform child in target.transform)
		{
			Hashtable copy = (Hashtable)args.Clone();
			copy["ischild"] = true;
			Fade(child.gameObject, copy, fromNow);
		}
		if (!args.Contains("easetype")) args["easetype"] = EaseType.linear;
		Renderer r = target.GetComponent<Renderer>();
		if (fromNow && r != null && args.Contains("a"))
		{
			Color c = r.material.color;
			float a = c.a;
			c.a = F(args["a"]);
			r.material.color = c;
			args["a"] = a;
		}
		Launch(target, args, "color", "to");
	}

	internal static void Launch(GameObject target, Hashtable args, string type, string method)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.args = args;
		tween.type = type;
		tween.method = method;
		// Only "time" sets the duration here; "speed", which iTween accepts in place of time, is
		// not read.
		tween.time = args.Contains("time") ? F(args["time"]) : 1f;
		tween.delay = args.Contains("delay") ? F(args["delay"]) : 0f;
		tween.isLocal = IsLocal(args);
		tween.easeType = Enm(args["easetype"], EaseType.easeOutExpo);
		tween.loopType = Enm(args["looptype"], LoopType.none);
	}

	static Hashtable Clean(Hashtable args)
	{
		Hashtable h = new Hashtable(args.Count);
		foreach (DictionaryEntry e in args)
		{
			object v = e.Value;
			if (v is int || v is double) v = Convert.ToSingle(v);
			h[e.Key.ToString().ToLowerInvariant()] = v;
		}
		return h;
	}

	static float F(object o)
	{
		return Convert.ToSingle(o);
	}

	static bool IsLocal(Hashtable args)
	{
		return args["islocal"] is bool && (bool)args["islocal"];
	}

	static T Enm<T>(object o, T fallback) where T : struct
	{
		T v;
		if (o is T) return (T)o;
		return o is string && Enum.TryParse((string)o, true, out v) ? v : fallback;
	}

	static Vector3 Target(Hashtable args, string key, Vector3 v)
	{
		if (args[key] is Vector3) return (Vector3)args[key];
		if (args.Contains("x")) v.x = F(args["x"]);
		if (args.Contains("y")) v.y = F(args["y"]);
		if (args.Contains("z")) v.z = F(args["z"]);
		return v;
	}

	void Start()
	{
		startAt = Time.time + delay;
		if (delay <= 0f) TweenStart();
	}

	void Update()
	{
		if (disposed) return;
		if (!running)
		{
			if (Time.time >= startAt) TweenStart();
			return;
		}
		if (reverse ? percentage > 0f : percentage < 1f)
		{
			Apply();
			// The tween always advances by Time.deltaTime here; "ignoretimescale" is not read,
			// while iTween would then advance by real elapsed time.
			runningTime += Time.deltaTime;
			percentage = reverse ? 1f - runningTime / time : runningTime / time;
		}
		else
			Complete();
	}

	void TweenStart()
	{
		if (!looping)
		{
			ConflictCheck();
			if (disposed) return;
			Generate();
		}
		running = true;
	}

	void ConflictCheck()
	{
		foreach (iTween item in GetComponents<iTween>())
		{
			if (item == this || !item.running || item.type != type) continue;
			if (item.method != method) return;
			if (item.args.Count != args.Count) { item.Dispose(); return; }
			foreach (DictionaryEntry e in args)
				if (!item.args.Contains(e.Key) || !Equals(item.args[e.Key], e.Value)) { item.Dispose(); return; }
			Dispose();
			return;
		}
	}

	void Generate()
	{
		Transform t = transform;
		switch (type)
		{
			case "move":
			case "lean":
				from = isLocal ? t.localPosition : t.position;
				to = Target(args, "position", from);
				GeneratePath();
				break;
			case "scale":
				from = t.localScale;
				if (method == "by")
				{
					Vector3 m = Amount(Vector3.one);
					to = new Vector3(from.x * m.x, from.y * m.y, from.z * m.z);
				}
				else
					to = Target(args, "scale", from);
				break;
			case "rotate":
				if (method == "by")
				{
					from = t.localEulerAngles;
					Vector3 m = Amount(Vector3.zero);
					to = new Vector3(from.x + m.x * 360f, from.y + m.y * 360f, from.z + m.z * 360f);
				}
				else
				{
					from = isLocal ? t.localEulerAngles : t.eulerAngles;
					to = Target(args, "rotation", from);
					to = new Vector3(Clerp(from.x, to.x), Clerp(from.y, to.y), Clerp(from.z, to.z));
				}
				break;
			case "punch":
				from = t.localScale;
				to = Amount(Vector3.zero);
				break;
			case "color":
				rend = GetComponent<Renderer>();
				if (rend != null)
				{
					fromF = rend.material.color.a;
					toF = args.Contains("a") ? F(args["a"]) : fromF;
				}
				break;
			case "audio":
				audioSource = args["audiosource"] as AudioSource;
				if (audioSource == null) audioSource = GetComponent<AudioSource>();
				if (audioSource != null)
				{
					fromF = audioSource.volume;
					toF = args.Contains("volume") ? F(args["volume"]) : fromF;
				}
				break;
		}
	}

	void GeneratePath()
	{
		object p = args["path"];
		if (p is Transform[])
		{
			Transform[] ts = (Transform[])p;
			path = new Vector3[ts.Length];
			for (int i = 0; i < ts.Length; i++)
				path[i] = isLocal ? ts[i].localPosition : ts[i].position;
		}
		else if (p is Vector3[])
			path = (Vector3[])((Vector3[])p).Clone();
		if (path == null || path.Length == 0) { path = null; return; }
		bool moveToPath = !(args["movetopath"] is bool) || (bool)args["movetopath"];
		if (moveToPath && (path[0].x != from.x || path[0].y != from.y || path[0].z != from.z))
		{
			Vector3[] longer = new Vector3[path.Length + 1];
			longer[0] = from;
			path.CopyTo(longer, 1);
			path = longer;
		}
	}

	Vector3 Amount(Vector3 v)
	{
		return Target(args, "amount", v);
	}

	void Apply()
	{
		Transform t = transform;
		float e = Ease(easeType, percentage);
		switch (type)
		{
			case "move":
			case "lean":
				// Path points are joined by straight segments in this stub, while iTween follows a
				// Catmull-Rom curve through them; "orienttopath" and "looktarget" are not read
				// here.
				Vector3 p = path != null ? PathPoint(e) : Lerp(from, to, e);
				if (isLocal) t.localPosition = p; else t.position = p;
				break;
			case "scale":
				t.localScale = Lerp(from, to, e);
				break;
			case "rotate":
				if (isLocal || method == "by") t.localEulerAngles = Lerp(from, to, e);
				else t.eulerAngles = Lerp(from, to, e);
				break;
			case "punch":
				t.localScale = new Vector3(from.x + Punch(to.x, percentage), from.y + Punch(to.y, percentage), from.z + Punch(to.z, percentage));
				break;
			case "color":
				if (rend != null)
				{
					Color c = rend.material.color;
					c.a = fromF + (toF - fromF) * e;
					rend.material.color = c;
				}
				break;
			case "audio":
				if (audioSource != null) audioSource.volume = fromF + (toF - fromF) * e;
				break;
		}
	}

	void Complete()
	{
		running = false;
		percentage = percentage > 0.5f ? 1f : 0f;
		Apply();
		if (loopType == LoopType.none)
			Dispose();
		else
		{
			if (loopType == LoopType.loop) { percentage = 0f; Apply(); }
			else reverse = !reverse;
			runningTime = 0f;
			looping = true;
			startAt = Time.time + delay;
			running = delay <= 0f;
		}
		// Only "oncomplete" is sent in this stub; the "onstart" and "onupdate" callbacks that
		// iTween also sends are ignored.
		if (args.Contains("oncomplete") && !args.Contains("ischild"))
		{
			GameObject target = args["oncompletetarget"] as GameObject;
			if (target == null) target = gameObject;
			target.SendMessage((string)args["oncomplete"], args["oncompleteparams"], SendMessageOptions.DontRequireReceiver);
		}
	}

	void Dispose()
	{
		disposed = true;
		running = false;
		Destroy(this);
	}

	Vector3 PathPoint(float e)
	{
		int n = path.Length - 1;
		if (n == 0) return path[0];
		float s = Math.Clamp(e, 0f, 1f) * n;
		int i = Math.Min((int)s, n - 1);
		return Lerp(path[i], path[i + 1], s - i);
	}

	static Vector3 Lerp(Vector3 a, Vector3 b, float e)
	{
		return new Vector3(a.x + (b.x - a.x) * e, a.y + (b.y - a.y) * e, a.z + (b.z - a.z) * e);
	}

	static float Clerp(float start, float end)
	{
		if (end - start < -180f) return start + (360f - start) + end;
		if (end - start > 180f) return start - ((360f - end) + start);
		return end;
	}

	static float Punch(float amplitude, float v)
	{
		if (v <= 0f || v >= 1f) return 0f;
		return amplitude * MathF.Pow(2f, -10f * v) * MathF.Sin(v * 2f * MathF.PI / 0.3f);
	}

	static float Ease(EaseType ease, float v)
	{
		const float s = 1.70158f;
		switch (ease)
		{
			case EaseType.easeInOutQuad:
				v *= 2f;
				if (v < 1f) return 0.5f * v * v;
				v -= 1f;
				return -0.5f * (v * (v - 2f) - 1f);
			case EaseType.easeOutSine: return MathF.Sin(v * MathF.PI / 2f);
			case EaseType.easeInOutSine: return -0.5f * (MathF.Cos(MathF.PI * v) - 1f);
			case EaseType.easeOutExpo: return v >= 1f ? 1f : 1f - MathF.Pow(2f, -10f * v);
			case EaseType.easeInBack:
			case EaseType.springnewout: return v * v * ((s + 1f) * v - s);
			case EaseType.easeOutBack:
				v -= 1f;
				return v * v * ((s + 1f) * v + s) + 1f;
			case EaseType.spring:
			case EaseType.springnew:
				v = Math.Clamp(v, 0f, 1f);
				return (MathF.Sin(v * MathF.PI * (0.2f + 2.5f * v * v * v)) * MathF.Pow(1f - v, 2.2f) + v) * (1f + 1.2f * (1f - v));
			default: return v;
		}
	}
}
