// Stand-in for the Unity engine's Animator (UnityEngine): keeps triggers, bools and a current state name that a run can read; nothing animates.
using System.Collections.Generic;

namespace UnityEngine
{
	public class AnimationClip : Object
	{
		public float length { get; } = 1f;
	}

	public struct AnimatorClipInfo
	{
		public AnimationClip clip { get; internal set; }
	}

	public struct AnimatorStateInfo
	{
		internal string state;
		public float normalizedTime { get; internal set; }
		public bool IsName(string name) { return state == name; }
	}

	public class Animator : Behaviour
	{
		Dictionary<string, bool> bools = new Dictionary<string, bool>();
		// Engine-side state for the host: the last trigger set, and the current state (a trigger enters the state of its name).
		public string LastTrigger;
		public string StateName = "";
		double stateStart;

		internal override void ResetForClone(GameObject go)
		{
			base.ResetForClone(go);
			bools = new Dictionary<string, bool>(bools);
		}

		public void SetTrigger(string name)
		{
			LastTrigger = name;
			StateName = name;
			stateStart = Engine.time;
		}

		public void SetBool(string name, bool value) { bools[name] = value; }
		public bool GetBool(string name) { return bools.TryGetValue(name, out bool v) && v; }

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			return new AnimatorStateInfo { state = StateName, normalizedTime = (float)(Engine.time - stateStart) };
		}

		public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layerIndex)
		{
			return new[] { new AnimatorClipInfo { clip = new AnimationClip { name = StateName } } };
		}
	}
}
