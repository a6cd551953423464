// Stand-in for DOTween (DG.Tweening): a plain replacement with the two tweens the scripts start.
// Each moves its value from where it is at the tween's first frame, over the duration, and ends
// exactly on the end value.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening {
	public enum AxisConstraint { None = 0, X = 2, Y = 4, Z = 8 }

	public static class DOTween {
		static List<Tween> tweens = new List<Tween>();

		class Tween {
			public float duration;
			public float elapsed = -1f;
			public Action begin;
			public Action<float> apply;
		}

		public static void ToAxis(Func<Vector3> getter, Action<Vector3> setter, float endValue, float duration, AxisConstraint axisConstraint) {
			int axis = axisConstraint == AxisConstraint.Y ? 1 : axisConstraint == AxisConstraint.Z ? 2 : 0;
			float from = 0f;
			Add(duration, () => from = getter()[axis], t => {
				Vector3 v = getter();
				v[axis] = t >= 1f ? endValue : from + (endValue - from) * t;
				setter(v);
			});
		}

		public static void ToAlpha(Func<Color> getter, Action<Color> setter, float endValue, float duration) {
			float from = 0f;
			Add(duration, () => from = getter().a, t => {
				Color c = getter();
				c.a = t >= 1f ? endValue : from + (endValue - from) * t;
				setter(c);
			});
		}

		static void Add(float duration, Action begin, Action<float> apply) {
			tweens.Add(new Tween { duration = duration, begin = begin, apply = apply });
		}

		internal static void Step(float deltaTime) {
			foreach (Tween tween in tweens.ToArray()) {
				if (tween.elapsed < 0f) {
					tween.begin();
					tween.elapsed = 0f;
				}
				tween.elapsed += deltaTime;
				float t = tween.duration <= 0f ? 1f : Mathf.Min(tween.elapsed / tween.duration, 1f);
				tween.apply(t);
				if (t >= 1f) tweens.Remove(tween);
			}
		}

		internal static void Clear() {
			tweens.Clear();
		}
	}
}
