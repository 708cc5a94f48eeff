// Stand-in for DOTween (DG.Tweening): tweens run on the Unity stand-in's frames (unscaled time with
// SetUpdate(true)), end exactly on the end value after the duration, then call OnComplete.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
	public enum Ease { Unset, Linear, OutQuad, OutBack, InBack }
	public enum LoopType { Restart, Yoyo }
	public delegate void TweenCallback();

	public abstract class Tween
	{
		internal float duration, elapsed;
		internal Ease ease = Ease.OutQuad;
		internal int loops = 1, loopsDone;
		internal LoopType loopType;
		internal bool independent, forward = true;
		internal TweenCallback onComplete;
		internal Action<float> apply;
		internal int startFrame = Time.frameCount;

		internal bool Update(float dt, float unscaled)
		{
			if (Time.frameCount == startFrame) return true;
			elapsed += independent ? unscaled : dt;
			while (elapsed >= duration - 1e-4f)
			{
				elapsed = Math.Max(0, elapsed - duration);
				apply(forward ? 1f : 0f);
				loopsDone++;
				if (loops >= 0 && loopsDone >= loops)
				{
					onComplete?.Invoke();
					return false;
				}
				if (loopType == LoopType.Yoyo) forward = !forward;
				if (duration <= 0) return false;
			}
			float t = Evaluate(elapsed / duration);
			apply(forward ? t : 1f - t);
			return true;
		}

		float Evaluate(float t)
		{
			const float c1 = 1.70158f, c3 = c1 + 1f;
			switch (ease)
			{
				case Ease.Linear: return t;
				case Ease.OutBack: return 1f + c3 * (float)Math.Pow(t - 1, 3) + c1 * (float)Math.Pow(t - 1, 2);
				case Ease.InBack: return c3 * t * t * t - c1 * t * t;
				default: return 1f - (1f - t) * (1f - t);
			}
		}
	}

	public abstract class Tweener : Tween { }
	class FloatTweener : Tweener { }

	public static class DOTween
	{
		static readonly List<Tween> tweens = new List<Tween>();
		internal static void Clear() { tweens.Clear(); }
		internal static Tweener To(Action<float> setter, float duration)
		{
			FloatTweener t = new FloatTweener { duration = duration, apply = setter };
			tweens.Add(t);
			return t;
		}
		internal static void Update(float dt, float unscaled)
		{
			foreach (Tween t in tweens.ToArray())
				if (!t.Update(dt, unscaled)) tweens.Remove(t);
		}
	}

	public static class DOTweenModuleUI
	{
		public static Tweener DOFade(this Image target, float endValue, float duration)
		{
			// The start value is read when the tween is created; DOTween reads it when the tween
			// starts.
			float from = target.color.a;
			return DOTween.To(e => { Color c = target.color; c.a = from + (endValue - from) * e; target.color = c; }, duration);
		}
		public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
		{
			float from = target.alpha;
			return DOTween.To(e => target.alpha = from + (endValue - from) * e, duration);
		}
		/// <summary>
		/// snapping is ignored here; DOTween rounds the position to whole numbers when it is true.
		/// </summary>
		public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration, bool snapping = false)
		{
			Vector2 from = target.anchoredPosition;
			return DOTween.To(e => target.anchoredPosition = from + (endValue - from) * e, duration);
		}
	}

	public static class ShortcutExtensions
	{
		public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
		{
			Vector3 from = target.localScale;
			return DOTween.To(e => target.localScale = from + (endValue - from) * e, duration);
		}
	}

	public static class TweenSettingsExtensions
	{
		public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
		public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween { t.independent = isIndependentUpdate; return t; }
		public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween { t.loops = loops; t.loopType = loopType; return t; }
		public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
	}
}
