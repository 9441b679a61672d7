// Stand-in for the Unity engine's MonoBehaviour (UnityEngine): life cycle state, Invoke, coroutines (waiting a frame or WaitForSeconds), print.
using System.Collections;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal long resumeFrame;
		internal double resumeTime;
		internal bool done;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, isOn, started;

		internal override void ResetForClone(GameObject go)
		{
			base.ResetForClone(go);
			awoken = isOn = started = false;
		}

		internal override void Refresh()
		{
			if (destroyed) return;
			bool active = gameObject.activeInHierarchy;
			if (active && !awoken)
			{
				awoken = true;
				Engine.Call(this, "Awake");
				if (destroyed) return;
				active = gameObject.activeInHierarchy;
			}
			bool on = active && enabled && awoken;
			if (on != isOn)
			{
				isOn = on;
				Engine.Call(this, on ? "OnEnable" : "OnDisable");
			}
			if (!active) StopAllCoroutines();
		}

		public static void print(object message) { Debug.Log(message); }

		public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, 0f); }
		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Engine.invokes.Add(new Engine.Invocation { target = this, method = methodName, at = Engine.time + time, rate = repeatRate });
		}
		public void CancelInvoke() { Engine.invokes.RemoveAll(i => i.target == this); }
		public void CancelInvoke(string methodName) { Engine.invokes.RemoveAll(i => i.target == this && i.method == methodName); }
		public bool IsInvoking(string methodName) { return Engine.invokes.Exists(i => i.target == this && i.method == methodName); }

		public Coroutine StartCoroutine(string methodName)
		{
			IEnumerator e = Engine.CallFor(this, methodName, null) as IEnumerator;
			return e == null ? null : StartCoroutine(e);
		}
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (!gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			var c = new Coroutine { owner = this, routine = routine };
			Engine.coroutines.Add(c);
			Engine.Advance(c);
			return c;
		}

		/// <summary>
		/// This is internal here, so game code cannot call it against this stub, while Unity's
		/// MonoBehaviour.StopAllCoroutines is public.
		/// </summary>
		internal void StopAllCoroutines()
		{
			foreach (Coroutine c in Engine.coroutines)
				if (c.owner == this) c.done = true;
		}
	}
}
