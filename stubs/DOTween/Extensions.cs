// Stands in for DOTween's shortcut (DO*) and settings (SetEase, SetLoops, SetDelay, OnComplete, Play) extensions.
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
	/// <summary>
	/// Each DO shortcut returns a Tweener whose setup reads the target's start value only when the
	/// tween first starts, after its delay, and returns a setter that lerps from that value to the
	/// end value at the eased position. The setting extensions only store values on the tween;
	/// Tween.Seek and DOTween.Update use them each frame.
	/// </summary>
	public static class ShortcutExtensions
	{
		private static float Lerp(float a, float b, float v) { return a + (b - a) * v; }

		private static float Snap(float v, bool snapping) { return snapping ? Mathf.Round(v) : v; }

		private static Vector3 Lerp(Vector3 a, Vector3 b, float v)
		{
			return new Vector3(Lerp(a.x, b.x, v), Lerp(a.y, b.y, v), Lerp(a.z, b.z, v));
		}

		private static Color Lerp(Color a, Color b, float v)
		{
			return new Color(Lerp(a.r, b.r, v), Lerp(a.g, b.g, v), Lerp(a.b, b.b, v), Lerp(a.a, b.a, v));
		}

		public static Tweener DOMoveX(this Transform target, float endValue, float duration, bool snapping = false)
		{
			return new Tweener(target, duration, () =>
			{
				float from = target.position.x;
				return v => { Vector3 p = target.position; p.x = Snap(Lerp(from, endValue, v), snapping); target.position = p; };
			});
		}

		public static Tweener DOScale(this Transform target, float endValue, float duration)
		{
			return new Tweener(target, duration, () =>
			{
				Vector3 from = target.localScale;
				Vector3 to = new Vector3(endValue, endValue, endValue);
				return v => target.localScale = Lerp(from, to, v);
			});
		}

		public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode)
		{
			return new Tweener(target, duration, () =>
			{
				Vector3 from = target.localEulerAngles;
				return v => target.localRotation = Quaternion.Euler(Lerp(from, endValue, v));
			});
		}

		public static Tweener DOAnchorPosX(this RectTransform target, float endValue, float duration, bool snapping = false)
		{
			return new Tweener(target, duration, () =>
			{
				float from = target.anchoredPosition.x;
				return v => { Vector2 p = target.anchoredPosition; p.x = Snap(Lerp(from, endValue, v), snapping); target.anchoredPosition = p; };
			});
		}

		public static Tweener DOAnchorPosY(this RectTransform target, float endValue, float duration, bool snapping = false)
		{
			return new Tweener(target, duration, () =>
			{
				float from = target.anchoredPosition.y;
				return v => { Vector2 p = target.anchoredPosition; p.y = Snap(Lerp(from, endValue, v), snapping); target.anchoredPosition = p; };
			});
		}

		public static Tweener DOColor(this Graphic target, Color endValue, float duration)
		{
			return new Tweener(target, duration, () =>
			{
				Color from = target.color;
				return v => target.color = Lerp(from, endValue, v);
			});
		}

		public static Tweener DOFade(this Graphic target, float endValue, float duration)
		{
			return new Tweener(target, duration, () =>
			{
				float from = target.color.a;
				return v => { Color c = target.color; c.a = Lerp(from, endValue, v); target.color = c; };
			});
		}

		public static Tweener DOFillAmount(this Image target, float endValue, float duration)
		{
			return new Tweener(target, duration, () =>
			{
				float from = target.fillAmount;
				return v => target.fillAmount = Lerp(from, endValue, v);
			});
		}

		// Stops every running tween whose target is this component, without completing it.
		public static int DOKill(this Component target)
		{
			return DOTween.Kill(target);
		}
	}

	public static class TweenSettingsExtensions
	{
		public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }

		// loops -1 repeats for ever.
		public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
		{
			t.loops = loops == 0 ? 1 : loops;
			t.loopType = loopType;
			return t;
		}

		public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }

		public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
	}

	public static class TweenExtensions
	{
		public static T Play<T>(this T t) where T : Tween { t.playing = true; return t; }
	}
}
