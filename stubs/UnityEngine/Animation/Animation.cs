// Stands in for UnityEngine's legacy animation (Animation, AnimationState) and AnimationClip/AnimationEvent: named clips with a length, no curves.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode { Default = 0, Once = 1, Loop = 2, ClampForever = 8 }

	public sealed class AnimationEvent
	{
		public float time;
		public string functionName;
	}

	// Only what the game can observe of a clip: its length, wrap mode and events.
	public sealed class AnimationClip : Object
	{
		public float length = 1f;
		public WrapMode wrapMode;
		readonly List<AnimationEvent> eventList = new List<AnimationEvent>();

		public AnimationEvent[] events => eventList.ToArray();
		public void AddEvent(AnimationEvent evt) { eventList.Add(evt); }

		internal bool Loops => wrapMode == WrapMode.Loop;

		// Calls, by SendMessage on go, each event whose time lies in [from, to) of play time (every lap when looping).
		internal void Fire(GameObject go, float from, float to)
		{
			foreach (AnimationEvent e in eventList.ToArray())
			{
				if (Loops && length > 0f)
				{
					for (float at = Mathf.Floor(from / length) * length + e.time; at < to; at += length)
						if (at >= from) go.SendMessage(e.functionName, SendMessageOptions.DontRequireReceiver);
				}
				else if (e.time >= from && e.time < to) go.SendMessage(e.functionName, SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	public sealed class AnimationState
	{
		internal readonly AnimationClip clip;
		internal readonly string name;
		internal bool playing;
		public float time;
		public float speed = 1f;

		internal AnimationState(AnimationClip clip, string name) { this.clip = clip; this.name = name; }

		internal void Stop() { playing = false; time = 0f; }

		// A clip that does not loop or clamp stops (and rewinds) at its end.
		internal void Advance(float dt, GameObject go)
		{
			float from = time;
			time += dt * speed;
			bool ends = (clip.wrapMode == WrapMode.Default || clip.wrapMode == WrapMode.Once) && time >= clip.length;
			if (time > from) clip.Fire(go, from, ends ? float.PositiveInfinity : time);
			if (ends) Stop();
		}
	}

	public sealed class Animation : Behaviour
	{
		List<AnimationState> states = new List<AnimationState>();
		List<string> queue = new List<string>();

		[System.Runtime.CompilerServices.ModuleInitializer]
		internal static void Hook()
		{
			Engine.AfterUpdate += () =>
			{
				foreach (Animation a in Engine.All<Animation>())
					if (a.IsAlive && a.isActiveAndEnabled)
					{
						try { a.Tick(Time.deltaTime); }
						catch (System.Exception e) { Debug.LogException(e); }
					}
			};
		}

		public AnimationState this[string name]
		{
			get
			{
				foreach (AnimationState s in states)
					if (s.name == name) return s;
				return null;
			}
		}

		public void AddClip(AnimationClip clip, string newName)
		{
			states.RemoveAll(s => s.name == newName);
			states.Add(new AnimationState(clip, newName));
		}

		// Stops the others; a clip already playing goes on without rewinding.
		public bool Play(string animation)
		{
			AnimationState s = this[animation];
			if (s == null)
			{
				Debug.LogError("The animation state " + animation + " could not be played because it couldn't be found!");
				return false;
			}
			queue.Clear();
			Begin(s);
			return true;
		}

		// No blending here: a cross-fade switches at once.
		public void CrossFade(string animation) { Play(animation); }

		// Starts once every other clip has stopped.
		public AnimationState PlayQueued(string animation)
		{
			AnimationState s = this[animation];
			if (s == null) return null;
			if (states.Exists(o => o.playing)) queue.Add(animation);
			else Begin(s);
			return s;
		}

		public AnimationState CrossFadeQueued(string animation) => PlayQueued(animation);

		public bool IsPlaying(string animation)
		{
			AnimationState s = this[animation];
			return s != null && s.playing;
		}

		public void Stop()
		{
			queue.Clear();
			foreach (AnimationState s in states) s.Stop();
		}

		void Begin(AnimationState s)
		{
			foreach (AnimationState o in states)
				if (o != s && o.playing) o.Stop();
			s.playing = true;
		}

		void Tick(float dt)
		{
			foreach (AnimationState s in states.ToArray())
				if (s.playing) s.Advance(dt, gameObject);
			if (queue.Count > 0 && !states.Exists(o => o.playing))
			{
				AnimationState next = this[queue[0]];
				queue.RemoveAt(0);
				if (next != null) Begin(next);
			}
		}

		protected internal override void OnCloned()
		{
			var own = new List<AnimationState>();
			foreach (AnimationState s in states)
				own.Add(new AnimationState(s.clip, s.name) { time = s.time, speed = s.speed, playing = s.playing });
			states = own;
			queue = new List<string>(queue);
		}
	}
}
