// Stand-in for the DOTween tweening plug-in (DG.Tweening), which can't be had here: the calls that
// CircleController makes. A tween moves or scales its transform to the end value over the given
// seconds, frame by frame on the EngineHost's loop.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
	/// <summary>Unset: plain interpolation from the start value to the end value.</summary>
	public enum Ease { Unset }

	public sealed class Tween
	{
		internal Transform target;
		internal float duration, elapsed;
		internal Action<float> apply;
	}

	public static class DOTween
	{
		internal static readonly List<Tween> tweens = new List<Tween>();

		/// <summary>Stops the target's tweens where they are; returns how many were stopped.</summary>
		public static int Kill(object targetOrId) => tweens.RemoveAll(t => ReferenceEquals(t.target, targetOrId));

		internal static Tween Start(Transform target, float duration, Action<float> apply)
		{
			Tween tween = new Tween { target = target, duration = duration, apply = apply };
			tweens.Add(tween);
			return tween;
		}

		/// <summary>Advances every tween; a finished one ends exactly on its end value.</summary>
		internal static void Step(float deltaTime)
		{
			foreach (Tween tween in tweens.ToList())
			{
				tween.elapsed += deltaTime;
				bool finished = tween.target == null || tween.elapsed >= tween.duration;
				if (tween.target != null)
				{
					tween.apply(finished ? 1f : tween.elapsed / tween.duration);
				}
				if (finished)
				{
					tweens.Remove(tween);
				}
			}
		}
	}

	public static class ShortcutExtensions
	{
		public static Tween DOScale(this Transform target, Vector3 endValue, float duration)
		{
			Vector3 start = target.localScale;
			return DOTween.Start(target, duration, t => target.localScale = Vector3.Lerp(start, endValue, t));
		}

		/// <summary>With snapping the position is rounded to whole units.</summary>
		public static Tween DOMove(this Transform target, Vector3 endValue, float duration, bool snapping)
		{
			Vector3 start = target.position;
			return DOTween.Start(target, duration, t =>
			{
				Vector3 p = Vector3.Lerp(start, endValue, t);
				target.position = snapping ? new Vector3((float)Math.Round(p.x), (float)Math.Round(p.y), (float)Math.Round(p.z)) : p;
			});
		}
	}

	public static class TweenSettingsExtensions
	{
		/// <summary>Every tween here interpolates plainly, which is what Ease.Unset asks for.</summary>
		public static Tween SetEase(this Tween tween, Ease ease) => tween;
	}
}
