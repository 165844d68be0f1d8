// Stands in for the editor's UnityEditor.Animations controller model (one layer), which host/ uses to build the game's Animator controllers.
using System.Collections.Generic;
using UnityEngine;

namespace UnityEditor.Animations
{
	public enum AnimatorConditionMode { If = 1, IfNot = 2, Greater = 3, Less = 4, Equals = 6, NotEqual = 7 }

	public struct AnimatorCondition
	{
		public AnimatorConditionMode mode;
		public string parameter;
		public float threshold;
	}

	// Taken when every condition holds and, with hasExitTime, once the state's normalized time reaches exitTime.
	public class AnimatorStateTransition
	{
		public AnimatorState destinationState;
		public bool hasExitTime;
		public float exitTime = 1f;
		public bool canTransitionToSelf = true;
		internal readonly List<AnimatorCondition> conditions = new List<AnimatorCondition>();

		public void AddCondition(AnimatorConditionMode mode, float threshold, string parameter)
		{
			conditions.Add(new AnimatorCondition { mode = mode, threshold = threshold, parameter = parameter });
		}
	}

	// A state plays its motion: the clip's length, looping (wrapMode Loop) and events.
	public class AnimatorState
	{
		public string name;
		public AnimationClip motion;
		public float speed = 1f;
		internal readonly List<AnimatorStateTransition> transitions = new List<AnimatorStateTransition>();
		internal readonly List<StateMachineBehaviour> behaviours = new List<StateMachineBehaviour>();

		public AnimatorStateTransition AddTransition(AnimatorState destinationState)
		{
			var t = new AnimatorStateTransition { destinationState = destinationState };
			transitions.Add(t);
			return t;
		}

		public T AddStateMachineBehaviour<T>() where T : StateMachineBehaviour, new()
		{
			var b = new T();
			behaviours.Add(b);
			return b;
		}
	}

	public class AnimatorController : RuntimeAnimatorController
	{
		public AnimatorState defaultState;
		public bool iKPass;
		internal readonly List<AnimatorState> states = new List<AnimatorState>();
		internal readonly List<AnimatorStateTransition> anyStateTransitions = new List<AnimatorStateTransition>();

		// The first state added is the default one.
		public AnimatorState AddState(string name)
		{
			var s = new AnimatorState { name = name };
			states.Add(s);
			if (defaultState == null) defaultState = s;
			return s;
		}

		public AnimatorStateTransition AddAnyStateTransition(AnimatorState destinationState)
		{
			var t = new AnimatorStateTransition { destinationState = destinationState };
			anyStateTransitions.Add(t);
			return t;
		}
	}
}
