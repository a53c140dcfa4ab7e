// Stand-in for DOTween (DG.Tweening): tweens move their values over the stand-in's frame time and call OnComplete at the end.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening {
	public delegate void TweenCallback();

	public enum Ease { Linear, InOutQuint }

	public enum RotateMode { FastBeyond360 }

	public class Tween {
		internal float duration, elapsed;
		internal Ease ease;
		internal Action begin;
		internal Action<float> apply;
		internal TweenCallback onComplete;
		internal bool started, completed;

		// Puts the tween at its own time t (seconds); values are read at its first step, as DOTween reads them at start-up.
		internal virtual void Goto(float t) {
			if (completed || t < 0) return;
			if (!started) {
				started = true;
				if (begin != null) begin();
			}
			float p = duration <= 0 ? 1 : Mathf.Clamp01(t / duration);
			if (ease == Ease.InOutQuint) p = p < 0.5f ? 16 * p * p * p * p * p : 1 - (float)Math.Pow(-2 * p + 2, 5) / 2;
			apply(p);
			if (t >= duration) {
				completed = true;
				if (onComplete != null) onComplete();
			}
		}
	}

	public class Tweener : Tween {
		internal Transform target;

		// A tween whose target was destroyed dies without its callback, as in DOTween's safe mode.
		internal override void Goto(float t) {
			if (!target) completed = true;
			else base.Goto(t);
		}
	}

	public sealed class Sequence : Tween {
		readonly List<KeyValuePair<float, Tween>> items = new List<KeyValuePair<float, Tween>>();

		internal Sequence() { apply = p => { }; }

		public Sequence Append(Tween t) { return Insert(duration, t); }
		public Sequence Insert(float atPosition, Tween t) {
			DOTween.running.Remove(t);
			items.Add(new KeyValuePair<float, Tween>(atPosition, t));
			duration = Math.Max(duration, atPosition + t.duration);
			return this;
		}

		internal override void Goto(float t) {
			if (completed || t < 0) return;
			foreach (var item in items) item.Value.Goto(t - item.Key);
			base.Goto(t);
		}
	}

	public static class DOTween {
		internal static readonly List<Tween> running = new List<Tween>();

		// The host runs Step once a frame and empties the list on Reset.
		static DOTween() {
			Host.Ticked += () => Step(Time.deltaTime);
			Host.Cleared += running.Clear;
		}

		public static Sequence Sequence() { return Add(new Sequence()); }

		internal static T Add<T>(T t) where T : Tween {
			running.Add(t);
			return t;
		}

		static void Step(float deltaTime) {
			foreach (Tween t in running.ToArray()) {
				t.elapsed += deltaTime;
				t.Goto(t.elapsed);
				if (t.completed) running.Remove(t);
			}
		}
	}

	public static class TweenSettingsExtensions {
		public static T SetEase<T>(this T t, Ease ease) where T : Tween {
			t.ease = ease;
			return t;
		}
		public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween {
			t.onComplete = action;
			return t;
		}
	}

	public static class ShortcutExtensions {
		static Tweener To(Transform target, float duration, Func<Vector3> read, Action<Vector3, float> write) {
			var t = new Tweener { target = target, duration = duration };
			Vector3 from = Vector3.zero;
			t.begin = () => from = read();
			t.apply = p => write(from, p);
			return DOTween.Add(t);
		}

		public static Tweener DOMoveX(this Transform target, float endValue, float duration, bool snapping) {
			return To(target, duration, () => target.position, (from, p) => {
				Vector3 v = target.position;
				v.x = from.x + (endValue - from.x) * p;
				target.position = v;
			});
		}
		public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false) {
			return To(target, duration, () => target.localPosition, (from, p) => target.localPosition = Vector3.Lerp(from, endValue, p));
		}
		public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode) {
			return To(target, duration, () => target.rotation.eulerAngles, (from, p) => target.rotation = Quaternion.Euler(Vector3.Lerp(from, endValue, p)));
		}
		// Moves by the change of its own share each step, so several of these add up on one transform.
		public static Tweener DOBlendableMoveBy(this Transform target, Vector3 byValue, float duration) {
			float done = 0;
			return To(target, duration, () => Vector3.zero, (from, p) => {
				target.position += byValue * (p - done);
				done = p;
			});
		}
	}
}
