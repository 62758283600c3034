// A small working replacement for DOTween (DG.Tweening): tweens that really interpolate each frame, with the eases,
// loops, delays, relative ends, ids and callbacks the scripts use, and the shortcuts they call.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
	public enum Ease { Linear, InQuad, OutQuad, InOutQuad, InQuart, InOutSine, OutBounce, OutElastic, InOutCirc, OutCirc }
	public enum LoopType { Restart, Yoyo }
	public delegate void TweenCallback();
	public delegate T DOGetter<out T>();
	public delegate void DOSetter<in T>(T value);

	public class Tween
	{
		internal object target, id;
		internal float duration, delay, elapsed;
		internal int loops = 1;
		internal LoopType looptype;
		internal Ease ease = Ease.OutQuad;
		internal bool relative, unscaled, begun, killed, playing = true;
		internal TweenCallback complete;
		internal Action<bool> begin;
		internal Action<float> apply;

		public Tween SetEase(Ease e) { ease = e; return this; }
		public Tween SetLoops(int n, LoopType t = LoopType.Restart) { loops = n; looptype = t; return this; }
		public Tween SetRelative(bool r = true) { relative = r; return this; }
		public Tween SetDelay(float d) { delay = d; return this; }
		public Tween SetUpdate(bool independentUpdate) { unscaled = independentUpdate; return this; }
		public Tween SetId(object i) { id = i; return this; }
		public Tween OnComplete(TweenCallback c) { complete = c; return this; }
		/// <summary>
		/// DOTween's Kill takes a complete flag; this one has none and only stops the tween.
		/// </summary>
		public void Kill() => killed = true;

		// jumps to where it ends and calls back, as a kill with complete does; endless loops have no end
		internal void end()
		{
			if (killed || loops == -1) return;
			run(loops * duration);
		}

		internal void step()
		{
			if (killed || !playing) return;
			if (target is UnityEngine.Object o && !o)
			{
				killed = true;
				return;
			}
			elapsed += unscaled ? Time.unscaledDeltaTime : Time.deltaTime;
			if (elapsed < delay) return;
			run(elapsed - delay);
		}

		// applies time t of the run, beginning it first and completing it at its end
		void run(float t)
		{
			if (!begun)
			{
				begun = true;
				begin?.Invoke(relative);
			}
			bool done = loops != -1 && t >= loops * duration;
			apply(at(done ? loops * duration : t));
			if (done)
			{
				killed = true;
				complete?.Invoke();
			}
		}

		// the eased position at time t of the whole run, loops and yoyo included
		float at(float t)
		{
			if (duration <= 0) return 1;
			int n = (int)(t / duration);
			float f = t / duration - n;
			if (n > 0 && f == 0 && (loops == -1 || n >= loops))
			{
				n--;
				f = 1;
			}
			if (looptype == LoopType.Yoyo && n % 2 == 1) f = 1 - f;
			return eased(ease, f);
		}

		static float eased(Ease e, float t)
		{
			const float pi = (float)Math.PI;
			switch (e)
			{
				case Ease.Linear: return t;
				case Ease.InQuad: return t * t;
				case Ease.OutQuad: return t * (2 - t);
				case Ease.InOutQuad: return t < 0.5f ? 2 * t * t : 1 - 2 * (1 - t) * (1 - t);
				case Ease.InQuart: return t * t * t * t;
				case Ease.InOutSine: return (1 - Mathf.Cos(pi * t)) / 2;
				case Ease.OutCirc: return Mathf.Sqrt(1 - (t - 1) * (t - 1));
				case Ease.InOutCirc: return t < 0.5f ? (1 - Mathf.Sqrt(1 - 4 * t * t)) / 2 : (1 + Mathf.Sqrt(1 - (2 * t - 2) * (2 * t - 2))) / 2;
				case Ease.OutElastic: return t <= 0 || t >= 1 ? t : Mathf.Pow(2, -10 * t) * Mathf.Sin((t * 10 - 0.75f) * 2 * pi / 3) + 1;
				case Ease.OutBounce:
					if (t < 1 / 2.75f) return 7.5625f * t * t;
					if (t < 2 / 2.75f) return 7.5625f * (t -= 1.5f / 2.75f) * t + 0.75f;
					if (t < 2.5f / 2.75f) return 7.5625f * (t -= 2.25f / 2.75f) * t + 0.9375f;
					return 7.5625f * (t -= 2.625f / 2.75f) * t + 0.984375f;
			}
			return t;
		}
	}

	public static class DOTween
	{
		static readonly List<Tween> tweens = new List<Tween>();

		static DOTween()
		{
			Host.update += () =>
			{
				foreach (Tween t in tweens.ToArray())
					try { t.step(); }
					catch (Exception x)
					{
						t.killed = true;
						Debug.LogException(x);
					}
				tweens.RemoveAll(t => t.killed);
			};
		}

		// a tween from the getter's value when it starts to end, or to start + end when relative
		internal static Tween make<T>(object target, DOGetter<T> get, DOSetter<T> set, T end, float duration, Func<T, T, float, T> lerp, Func<T, T, T> add)
		{
			T from = default, to = end;
			Tween t = new Tween { target = target, duration = duration };
			t.begin = relative =>
			{
				from = get();
				if (relative) to = add(from, end);
			};
			t.apply = f => set(lerp(from, to, f));
			tweens.Add(t);
			return t;
		}

		public static Tween To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration) =>
			make(null, getter, setter, endValue, duration, (a, b, f) => a + (b - a) * f, (a, b) => a + b);

		public static Tween To(DOSetter<float> setter, float startValue, float endValue, float duration) =>
			To(() => startValue, setter, endValue, duration);

		public static void Kill(object id, bool complete = false)
		{
			foreach (Tween t in tweens.Where(t => Equals(t.id, id) || Equals(t.target, id)).ToArray())
			{
				if (complete) t.end();
				t.Kill();
			}
		}

		public static void Play(object id)
		{
			foreach (Tween t in tweens.Where(t => Equals(t.id, id))) t.playing = true;
		}

		public static bool IsTweening(object target) => tweens.Any(t => !t.killed && t.playing && Equals(t.target, target));
	}

	public static class ShortcutExtensions
	{
		static Tween vector(Transform t, DOGetter<Vector3> get, DOSetter<Vector3> set, Vector3 end, float duration) =>
			DOTween.make(t, get, set, end, duration, Vector3.LerpUnclamped, (a, b) => a + b);

		static Tween single(Transform t, DOGetter<float> get, DOSetter<float> set, float end, float duration) =>
			DOTween.make(t, get, set, end, duration, (a, b, f) => a + (b - a) * f, (a, b) => a + b);

		/// <summary>
		/// snapping is ignored here and in the other move shortcuts; in DOTween true rounds the
		/// values to whole numbers.
		/// </summary>
		public static Tween DOMove(this Transform t, Vector3 end, float duration, bool snapping = false) =>
			vector(t, () => t.position, v => t.position = v, end, duration);

		public static Tween DOMoveY(this Transform t, float end, float duration, bool snapping = false) =>
			single(t, () => t.position.y, v => t.position = new Vector3(t.position.x, v, t.position.z), end, duration);

		public static Tween DOLocalMove(this Transform t, Vector3 end, float duration, bool snapping = false) =>
			vector(t, () => t.localPosition, v => t.localPosition = v, end, duration);

		public static Tween DOLocalMoveX(this Transform t, float end, float duration, bool snapping = false) =>
			single(t, () => t.localPosition.x, v => t.localPosition = new Vector3(v, t.localPosition.y, t.localPosition.z), end, duration);

		public static Tween DOLocalMoveY(this Transform t, float end, float duration, bool snapping = false) =>
			single(t, () => t.localPosition.y, v => t.localPosition = new Vector3(t.localPosition.x, v, t.localPosition.z), end, duration);

		public static Tween DOScale(this Transform t, Vector3 end, float duration) =>
			vector(t, () => t.localScale, v => t.localScale = v, end, duration);

		public static Tween DOLocalRotateQuaternion(this Transform t, Quaternion end, float duration) =>
			DOTween.make(t, () => t.localRotation, v => t.localRotation = v, end, duration, Quaternion.LerpUnclamped, (a, b) => a * b);

		// a shake of the rotation that dies away and ends where it began
		public static Tween DOPunchRotation(this Transform t, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1)
		{
			return DOTween.make(t, () => t.localEulerAngles, v => t.localEulerAngles = v, punch, duration,
				(a, b, f) => a + b * ((1 - f) * Mathf.Sin(f * vibrato * Mathf.PI) * (0.5f + 0.5f * elasticity)), (a, b) => b).SetEase(Ease.Linear);
		}

		public static Tween DOFade(this TMPro.TextMeshPro text, float end, float duration) =>
			DOTween.make(text, () => text.color.a, a => text.color = new Color(text.color.r, text.color.g, text.color.b, a), end, duration,
				(a, b, f) => a + (b - a) * f, (a, b) => a + b);

		/// <summary>
		/// Returns nothing here; DOTween's DOKill returns how many tweens it killed.
		/// </summary>
		public static void DOKill(this Component target, bool complete = false) => DOTween.Kill(target, complete);
	}
}
