// Stand-in for the Unity engine's Input (UnityEngine): keys, axes, mouse and touches that the host sets for the next frames.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode { Escape = 27, A = 97 }

	public enum TouchPhase { Began, Moved }

	public struct Touch
	{
		public Vector2 deltaPosition { get; set; }
		public TouchPhase phase { get; set; }
	}

	public static class Input
	{
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), next = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
		internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		internal static Vector3 nextMouse;
		internal static bool nextButton;
		// The object under the pointer, as the host says; Physics.Raycast answers from it.
		internal static GameObject nextPointed, pointed;
		internal static Touch[] nextTouches = new Touch[0];
		static bool button, buttonDown, buttonUp;
		static Touch[] touches = new Touch[0];

		public static bool multiTouchEnabled { get; set; } = true;
		public static Vector3 mousePosition { get; private set; }
		public static int touchCount { get { return touches.Length; } }

		internal static void SetKey(KeyCode key, bool isDown)
		{
			if (isDown) next.Add(key); else next.Remove(key);
		}

		internal static void NextFrame()
		{
			down.Clear();
			foreach (KeyCode k in next)
				if (!held.Contains(k)) down.Add(k);
			held.Clear();
			held.UnionWith(next);
			mousePosition = nextMouse;
			pointed = nextPointed;
			buttonDown = nextButton && !button;
			buttonUp = !nextButton && button;
			button = nextButton;
			touches = nextTouches;
		}

		internal static void Clear()
		{
			held.Clear();
			next.Clear();
			down.Clear();
			axes.Clear();
			nextMouse = mousePosition = Vector3.zero;
			nextPointed = pointed = null;
			nextButton = button = buttonDown = buttonUp = false;
			nextTouches = touches = new Touch[0];
		}

		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		/// <summary>
		/// An axis name that was never set gives 0 in this stub, unlike Unity, which throws an
		/// ArgumentException for an axis that is not set up in the input settings.
		/// </summary>
		public static float GetAxis(string axisName) { return axes.TryGetValue(axisName, out float v) ? v : 0f; }
		/// <summary>
		/// Only button 0 is tracked in this stub, so buttons 1 and 2 always give false here, while
		/// Unity reports them as well.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && buttonDown; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && buttonUp; }
		public static Touch GetTouch(int index) { return touches[index]; }
	}
}
