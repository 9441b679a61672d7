// Stand-in for the Unity engine's MonoBehaviour (UnityEngine): life cycle state, Invoke, coroutines, print.
using System.Collections;
using System.Collections.Generic;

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
		internal string method;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object wait;
		internal long resumeFrame;
		internal double resumeTime;
		internal bool done;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, isOn, started;
		internal List<Coroutine> routines = new List<Coroutine>();

		internal override void ResetForClone(GameObject go)
		{
			base.ResetForClone(go);
			awoken = isOn = started = false;
			routines = new List<Coroutine>();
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
		public bool IsInvoking() { return Engine.invokes.Exists(i => i.target == this); }
		public bool IsInvoking(string methodName) { return Engine.invokes.Exists(i => i.target == this && i.method == methodName); }

		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
		public Coroutine StartCoroutine(string methodName, object value)
		{
			IEnumerator e = Engine.CallFor(this, methodName, value) as IEnumerator;
			if (e == null) return null;
			Coroutine c = StartCoroutine(e);
			if (c != null) c.method = methodName;
			return c;
		}
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (!gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			var c = new Coroutine { owner = this };
			c.stack.Push(routine);
			routines.Add(c);
			Engine.coroutines.Add(c);
			Engine.Advance(c);
			return c;
		}

		public void StopCoroutine(string methodName)
		{
			foreach (Coroutine c in routines.ToArray())
				if (c.method == methodName) Stop(c);
		}
		public void StopAllCoroutines()
		{
			foreach (Coroutine c in routines.ToArray()) Stop(c);
		}
		void Stop(Coroutine c)
		{
			c.done = true;
			routines.Remove(c);
		}
	}
}
