// Stands in for UnityEngine.Input and KeyCode; host/ and tests feed keys, axes and the mouse.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
		Mouse0 = 323, Mouse1 = 324, Mouse2 = 325,
	}

	public static class Input
	{
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
		static HashSet<KeyCode> wentDown = new HashSet<KeyCode>(), wentUp = new HashSet<KeyCode>();
		static HashSet<KeyCode> downThisFrame = new HashSet<KeyCode>(), upThisFrame = new HashSet<KeyCode>();
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

		public static Vector3 mousePosition { get; private set; }

		// ---- feeding (not Unity API) ----
		// A key that goes down reads as GetKeyDown during the next frame; likewise up.
		public static void SetKey(KeyCode key, bool down)
		{
			if (down ? held.Add(key) : held.Remove(key)) (down ? wentDown : wentUp).Add(key);
		}
		public static void SetAxis(string name, float value) { axes[name] = value; }
		public static void SetMouse(int button, bool down, Vector3 position)
		{
			mousePosition = position;
			SetKey(KeyCode.Mouse0 + button, down);
		}

		internal static void BeginFrame()
		{
			downThisFrame = wentDown; upThisFrame = wentUp;
			wentDown = new HashSet<KeyCode>(); wentUp = new HashSet<KeyCode>();
		}
		internal static void Clear()
		{
			held.Clear(); wentDown.Clear(); wentUp.Clear(); downThisFrame.Clear(); upThisFrame.Clear(); axes.Clear();
			mousePosition = Vector3.zero;
		}

		// ---- reading ----
		public static bool GetKey(KeyCode key) => held.Contains(key);
		public static bool GetKeyDown(KeyCode key) => downThisFrame.Contains(key);
		public static bool GetKeyUp(KeyCode key) => upThisFrame.Contains(key);
		/// <summary>
		/// Unity throws an ArgumentException for an axis name that is not set up, but this stub
		/// returns 0 for any name that was never fed through SetAxis.
		/// </summary>
		public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float v) ? v : 0f;
		public static bool GetMouseButtonDown(int button) => GetKeyDown(KeyCode.Mouse0 + button);
	}
}
