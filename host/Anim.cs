// Animation data the scenes hand out: legacy clips by name, and the player's animator controllers.
using UnityEditor.Animations;
using UnityEngine;

static class Anim
{
	// Legacy clips: idle/move/run loops, the rest play once.
	public static Animation Legacy(GameObject go, params string[] names)
	{
		var anim = go.AddComponent<Animation>();
		foreach (string n in names)
		{
			bool loop = n == "idle" || n == "move" || n == "Run" || n == "WingIdle";
			anim.AddClip(new AnimationClip { name = n, length = n == "hit" ? 0.3f : 1f, wrapMode = loop ? WrapMode.Loop : WrapMode.Once }, n);
		}
		return anim;
	}

	static AnimatorState State(AnimatorController c, string name, float length, bool loop = false, params (float time, string method)[] events)
	{
		var clip = new AnimationClip { name = name, length = length, wrapMode = loop ? WrapMode.Loop : WrapMode.Once };
		foreach (var e in events) clip.AddEvent(new AnimationEvent { time = e.time, functionName = e.method });
		AnimatorState s = c.AddState(name);
		s.motion = clip;
		return s;
	}

	// The player's controller, one per gun_action group: idle/run by "speed", the triggered moves
	// (onstage, jump, jump2, boom, reload, win, die), and the knife states whose events hit
	// (setKnifeAttack) and end the swing (setKnifeEnd).
	public static RuntimeAnimatorController[] PlayerControllers()
	{
		var all = new RuntimeAnimatorController[5];
		for (int g = 0; g < all.Length; g++)
		{
			var c = new AnimatorController { name = "gun_action" + g };
			AnimatorState idle = State(c, "idle", 1, true), run = State(c, "run", 1, true);
			idle.AddTransition(run).AddCondition(AnimatorConditionMode.Greater, 0.1f, "speed");
			run.AddTransition(idle).AddCondition(AnimatorConditionMode.Less, 0.1f, "speed");
			From(c, State(c, "knife", 0.5f, false, (0.2f, "setKnifeAttack"), (0.45f, "setKnifeEnd")), AnimatorConditionMode.If, "knife", idle);
			From(c, State(c, "crouchKnife", 0.5f, false, (0.2f, "setKnifeAttack")), AnimatorConditionMode.If, "crouchKnife", idle);
			From(c, State(c, "reload", 1f), AnimatorConditionMode.If, "reload", idle).AddStateMachineBehaviour<Reload>();
			foreach (string m in new[] { "onstage", "jump", "jump2", "boom" }) From(c, State(c, m, m == "onstage" ? 1.5f : 0.6f), AnimatorConditionMode.If, m, idle);
			From(c, State(c, "win", 1, true), AnimatorConditionMode.If, "win", null);
			From(c, State(c, "die", 1), AnimatorConditionMode.If, "die", null);
			all[g] = c;
		}
		return all;
	}

	// A one-state controller with the IK pass on (OnAnimatorIK each frame).
	public static RuntimeAnimatorController IK()
	{
		var c = new AnimatorController { name = "ik", iKPass = true };
		State(c, "idle", 1, true);
		return c;
	}

	// Any state -> s when the condition holds; s -> back at its end (when back is given).
	static AnimatorState From(AnimatorController c, AnimatorState s, AnimatorConditionMode mode, string param, AnimatorState back)
	{
		AnimatorStateTransition t = c.AddAnyStateTransition(s);
		t.canTransitionToSelf = false;
		t.AddCondition(mode, 0, param);
		if (back != null)
		{
			AnimatorStateTransition end = s.AddTransition(back);
			end.hasExitTime = true;
			end.exitTime = 1f;
		}
		return s;
	}
}
