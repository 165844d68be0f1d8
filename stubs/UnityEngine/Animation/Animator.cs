// Stands in for UnityEngine.Animator (parameters, a state machine from an AnimatorController, clip events, IK values), RuntimeAnimatorController, AnimatorStateInfo, StateMachineBehaviour, AvatarIKGoal.
using System.Collections.Generic;
using UnityEditor.Animations;

namespace UnityEngine
{
	public enum AvatarIKGoal { LeftFoot = 0, RightFoot = 1, LeftHand = 2, RightHand = 3 }

	public class RuntimeAnimatorController : Object { }

	public struct AnimatorStateInfo
	{
		internal string name;
		public float normalizedTime;
		public float length;
		/// <summary>
		/// Matches only the plain state name; Unity also accepts the name with its layer in front,
		/// such as "Base Layer.Idle", which gives false here.
		/// </summary>
		public bool IsName(string name) => name == this.name;
	}

	public abstract class StateMachineBehaviour : Object
	{
		public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
	}

	public class Animator : Behaviour
	{
		RuntimeAnimatorController controller;
		Dictionary<string, float> floats = new Dictionary<string, float>();
		Dictionary<string, bool> bools = new Dictionary<string, bool>();
		HashSet<string> triggers = new HashSet<string>();
		AnimatorState state;
		float stateTime;
		Vector3[] ikPosition = new Vector3[4];
		Quaternion[] ikRotation = { Quaternion.identity, Quaternion.identity, Quaternion.identity, Quaternion.identity };
		float[] ikPositionWeight = new float[4], ikRotationWeight = new float[4];
		float lookAtWeight;
		Vector3 lookAtPosition;

		[System.Runtime.CompilerServices.ModuleInitializer]
		internal static void Hook()
		{
			Engine.AfterUpdate += () =>
			{
				foreach (Animator a in Engine.All<Animator>())
					if (a.IsAlive && a.isActiveAndEnabled)
					{
						try { a.Tick(Time.deltaTime); }
						catch (System.Exception e) { Debug.LogException(e); }
					}
			};
		}

		// A new controller starts over: its default state, parameters cleared.
		public RuntimeAnimatorController runtimeAnimatorController
		{
			get { return controller; }
			set
			{
				if (ReferenceEquals(value, controller)) return;
				controller = value;
				floats.Clear();
				bools.Clear();
				triggers.Clear();
				state = null;
				stateTime = 0f;
			}
		}

		/// <summary>
		/// Any name is stored and read back here, where Unity keeps only parameters the controller
		/// defines and warns that an unknown one does not exist.
		/// </summary>
		public void SetFloat(string name, float value) { floats[name] = value; }
		public float GetFloat(string name) => floats.TryGetValue(name, out float v) ? v : 0f;
		public void SetBool(string name, bool value) { bools[name] = value; }
		public bool GetBool(string name) => bools.TryGetValue(name, out bool v) && v;
		// A trigger stays set until a transition that tests it is taken.
		public void SetTrigger(string name)
		{
			triggers.Add(name);
			bools[name] = true;
		}

		/// <summary>
		/// The switch happens at once and restarts the state at time 0 with its OnStateExit, even
		/// when it is the current state. Unity's Play without a normalizedTime applies at the next
		/// update and leaves an already playing state running.
		/// </summary>
		public void Play(string stateName)
		{
			var ac = controller as AnimatorController;
			AnimatorState s = ac?.states.Find(x => x.name == stateName);
			if (s == null) Debug.LogWarning("Animator.Play: state " + stateName + " could not be found.");
			else Enter(s);
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			if (state == null) return default(AnimatorStateInfo);
			float len = Length(state);
			return new AnimatorStateInfo { name = state.name, length = len, normalizedTime = stateTime / len };
		}

		// ---- IK: the values are kept (there is no skeleton to bend) ----
		public void SetLookAtWeight(float weight) { lookAtWeight = weight; }
		public void SetLookAtPosition(Vector3 lookAtPosition) { this.lookAtPosition = lookAtPosition; }
		public void SetIKPositionWeight(AvatarIKGoal goal, float value) { ikPositionWeight[(int)goal] = value; }
		public void SetIKRotationWeight(AvatarIKGoal goal, float value) { ikRotationWeight[(int)goal] = value; }
		public void SetIKPosition(AvatarIKGoal goal, Vector3 goalPosition) { ikPosition[(int)goal] = goalPosition; }
		public void SetIKRotation(AvatarIKGoal goal, Quaternion goalRotation) { ikRotation[(int)goal] = goalRotation; }
		public float GetIKPositionWeight(AvatarIKGoal goal) => ikPositionWeight[(int)goal];
		public float GetIKRotationWeight(AvatarIKGoal goal) => ikRotationWeight[(int)goal];
		public Vector3 GetIKPosition(AvatarIKGoal goal) => ikPosition[(int)goal];
		public Quaternion GetIKRotation(AvatarIKGoal goal) => ikRotation[(int)goal];

		// ---- the frame: take one transition, advance the state, send its clip's events ----
		static float Length(AnimatorState s) => s.motion != null && s.motion.length > 0f ? s.motion.length : 1f;

		void Tick(float dt)
		{
			var ac = controller as AnimatorController;
			if (ac == null) return;
			if (state == null)
			{
				if (ac.defaultState == null) return;
				state = ac.defaultState;
				stateTime = 0f;
			}
			AnimatorStateTransition go = Pick(ac.anyStateTransitions, true) ?? Pick(state.transitions, false);
			if (go != null)
			{
				foreach (AnimatorCondition c in go.conditions)
					if (c.mode == AnimatorConditionMode.If && triggers.Contains(c.parameter)) bools[c.parameter] = false;
				Enter(go.destinationState);
			}
			float from = stateTime;
			stateTime += dt * state.speed;
			if (state.motion != null && stateTime > from) state.motion.Fire(gameObject, from, stateTime);
			if (ac.iKPass) gameObject.SendMessage("OnAnimatorIK", 0, SendMessageOptions.DontRequireReceiver);
		}

		AnimatorStateTransition Pick(List<AnimatorStateTransition> list, bool fromAny)
		{
			foreach (AnimatorStateTransition t in list)
			{
				if (fromAny && t.destinationState == state && !t.canTransitionToSelf) continue;
				if (t.hasExitTime && stateTime / Length(state) < t.exitTime) continue;
				if (t.conditions.TrueForAll(Holds)) return t;
			}
			return null;
		}

		bool Holds(AnimatorCondition c)
		{
			switch (c.mode)
			{
				case AnimatorConditionMode.If: return GetBool(c.parameter);
				case AnimatorConditionMode.IfNot: return !GetBool(c.parameter);
				case AnimatorConditionMode.Greater: return GetFloat(c.parameter) > c.threshold;
				case AnimatorConditionMode.Less: return GetFloat(c.parameter) < c.threshold;
				case AnimatorConditionMode.Equals: return GetFloat(c.parameter) == c.threshold;
				default: return GetFloat(c.parameter) != c.threshold;
			}
		}

		// Switches at once (no blending); the state left gets its behaviours' OnStateExit.
		void Enter(AnimatorState next)
		{
			AnimatorState old = state;
			AnimatorStateInfo info = GetCurrentAnimatorStateInfo(0);
			state = next;
			stateTime = 0f;
			if (old == null) return;
			foreach (StateMachineBehaviour b in old.behaviours.ToArray())
			{
				try { b.OnStateExit(this, info, 0); }
				catch (System.Exception e) { Debug.LogException(e); }
			}
		}

		protected internal override void OnCloned()
		{
			floats = new Dictionary<string, float>(floats);
			bools = new Dictionary<string, bool>(bools);
			triggers = new HashSet<string>(triggers);
		}
	}
}
