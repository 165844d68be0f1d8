// Stands in for DOTween's core (DG.Tweening): Tween, Tweener, Sequence, eases, loops, run over scaled time each frame.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
	public delegate void TweenCallback();

	public enum Ease { Linear, OutQuad, OutQuart, InExpo, InBack, OutBack, OutBounce }

	public enum LoopType { Restart, Yoyo }

	// Rotation end values are reached literally, so -360 on z is one full turn.
	public enum RotateMode { FastBeyond360 }

	public abstract class Tween
	{
		internal object target;
		internal float duration, delay, elapsed;
		internal int loops = 1;
		internal LoopType loopType;
		internal Ease ease = Ease.OutQuad;       // DOTween's default ease
		internal TweenCallback onComplete;
		internal bool playing = true, started, killed, sequenced;

		internal Tween() { DOTween.active.Add(this); }

		internal float FullDuration { get { return loops < 0 ? float.PositiveInfinity : delay + duration * loops; } }

		internal bool TargetGone { get { return target is UnityEngine.Object o && o == null; } }

		internal virtual void Startup() { }
		internal virtual void Apply(float easedPosition) { }

		// Moves the tween to time e since it was made (its delay included), applies the value and
		// completes it at the end of its last loop.
		internal virtual void Seek(float e)
		{
			elapsed = e;
			if (killed || e < delay) return;
			if (!started) { started = true; Startup(); }
			float t = e - delay;
			if (loops >= 0 && t >= duration * loops)
			{
				Apply(Position(loops - 1, 1f));
				Complete();
				return;
			}
			int loop = duration > 0f ? (int)(t / duration) : 0;
			Apply(Position(loop, duration > 0f ? (t - loop * duration) / duration : 1f));
		}

		internal void Complete()
		{
			killed = true;
			if (onComplete != null) onComplete();
		}

		private float Position(int loop, float frac)
		{
			if (loopType == LoopType.Yoyo && loop % 2 == 1) frac = 1f - frac;
			return Evaluate(ease, frac);
		}

		internal static float Evaluate(Ease ease, float t)
		{
			const float s = 1.70158f;
			switch (ease)
			{
				case Ease.Linear: return t;
				case Ease.OutQuad: return 1f - (1f - t) * (1f - t);
				case Ease.OutQuart: return 1f - (float)Math.Pow(1f - t, 4);
				case Ease.InExpo: return t == 0f ? 0f : (float)Math.Pow(2, 10 * (t - 1));
				case Ease.InBack: return t * t * ((s + 1f) * t - s);
				case Ease.OutBack: t -= 1f; return t * t * ((s + 1f) * t + s) + 1f;
				case Ease.OutBounce:
					if (t < 1f / 2.75f) return 7.5625f * t * t;
					if (t < 2f / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
					if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
					t -= 2.625f / 2.75f; return 7.5625f * t * t + 0.984375f;
			}
			return t;
		}
	}

	// A tween of one value: setup runs when the tween starts (after its delay), reads the start value
	// and gives the setter that places the value at an eased position (0 = start, 1 = end).
	public class Tweener : Tween
	{
		private readonly Func<Action<float>> setup;
		private Action<float> apply;

		internal Tweener(object target, float duration, Func<Action<float>> setup)
		{
			this.target = target;
			this.duration = duration;
			this.setup = setup;
		}

		internal override void Startup() { apply = setup(); }
		internal override void Apply(float easedPosition) { apply(easedPosition); }
	}

	// Tweens placed one after another on a time line; a tween in a sequence is run by it alone.
	public sealed class Sequence : Tween
	{
		private readonly List<KeyValuePair<float, Tween>> items = new List<KeyValuePair<float, Tween>>();

		public Sequence Append(Tween t)
		{
			DOTween.active.Remove(t);
			t.sequenced = true;
			items.Add(new KeyValuePair<float, Tween>(duration, t));
			duration += t.FullDuration;
			return this;
		}

		internal override void Seek(float e)
		{
			elapsed = e;
			if (killed || e < delay) return;
			started = true;
			float t = e - delay;
			foreach (KeyValuePair<float, Tween> item in items)
			{
				Tween child = item.Value;
				if (child.killed || t < item.Key) continue;
				if (child.TargetGone) child.killed = true;
				else child.Seek(Math.Min(t - item.Key, child.FullDuration));
			}
			if (t >= duration) Complete();
		}
	}

	public static class DOTween
	{
		internal static readonly List<Tween> active = new List<Tween>();

		public static Sequence Sequence() { return new Sequence(); }

		[System.Runtime.CompilerServices.ModuleInitializer]
		internal static void Hook()
		{
			Engine.AfterUpdate += Update;
			Engine.OnReset += active.Clear;
		}

		// Tweens made during this pass (by a callback) get their first step in the next frame.
		private static void Update()
		{
			float dt = Time.deltaTime;
			foreach (Tween t in active.ToArray())
			{
				if (t.killed || !t.playing) continue;
				if (t.TargetGone) { t.killed = true; continue; }
				t.Seek(t.elapsed + dt);
			}
			active.RemoveAll(t => t.killed);
		}

		internal static int Kill(object target)
		{
			int n = 0;
			foreach (Tween t in active)
				if (!t.killed && t.target == target) { t.killed = true; n++; }
			return n;
		}
	}
}
