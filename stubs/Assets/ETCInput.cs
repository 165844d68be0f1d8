// Stands in for the joystick asset's ETCInput: named axes and buttons, fed by host/ through SetAxis and SetButton.
using System.Collections.Generic;
using UnityEngine;

public class ETCInput : MonoBehaviour
{
	// The input manager of the loaded HUD (null until one wakes).
	public static ETCInput instance;

	private class Axis { public float value; public bool enabled = true; }
	private class Button { public bool down; public int upFrame = -1; }

	private static readonly Dictionary<string, Axis> axes = new Dictionary<string, Axis>();
	private static readonly Dictionary<string, Button> buttons = new Dictionary<string, Button>();

	[System.Runtime.CompilerServices.ModuleInitializer]
	internal static void Hook()
	{
		Engine.OnReset += () => { instance = null; axes.Clear(); buttons.Clear(); };
	}

	void Awake()
	{
		instance = this;
	}

	private static Axis GetAxisState(string name)
	{
		Axis a;
		if (!axes.TryGetValue(name, out a)) axes[name] = a = new Axis();
		return a;
	}

	private static Button GetButtonState(string name)
	{
		Button b;
		if (!buttons.TryGetValue(name, out b)) buttons[name] = b = new Button();
		return b;
	}

	// With the stick at rest the keys move "Horizontal" (A/D), as the asset's key simulation does.
	public static float GetAxis(string name)
	{
		Axis a = GetAxisState(name);
		if (a.value != 0f || !a.enabled || name != "Horizontal") return a.value;
		return (Input.GetKey(KeyCode.D) ? 1f : 0f) - (Input.GetKey(KeyCode.A) ? 1f : 0f);
	}

	// A disabled axis ignores the stick (SetAxis) until enabled again.
	public static void SetAxisEnabled(string name, bool enabled)
	{
		GetAxisState(name).enabled = enabled;
	}

	public static void ResetAxis(string name)
	{
		GetAxisState(name).value = 0f;
	}

	public static bool GetButton(string name)
	{
		return GetButtonState(name).down;
	}

	// True during the frame after the button was let go.
	public static bool GetButtonUp(string name)
	{
		return GetButtonState(name).upFrame == Time.frameCount;
	}

	// host/: the stick moved to v (-1..1).
	public static void SetAxis(string name, float v)
	{
		Axis a = GetAxisState(name);
		if (a.enabled) a.value = Mathf.Clamp(v, -1f, 1f);
	}

	// host/: the button pressed (true) or let go (false).
	public static void SetButton(string name, bool down)
	{
		Button b = GetButtonState(name);
		if (b.down && !down) b.upFrame = Time.frameCount + 1;
		b.down = down;
	}
}
