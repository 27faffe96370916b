// Stand-in for DOTween (DG.Tweening): tweens that move a Transform's scale, position or rotation over the
// engine's frames, loop, and call OnComplete at their end.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
    public enum Ease { Linear }
    public enum RotateMode { FastBeyond360 }

    public class Tween
    {
        internal Transform target;
        internal float duration, elapsed;
        internal int loops = 1;
        internal Action<float> apply;
        internal Action complete;

        public Tween OnComplete(Action action) { complete = action; return this; }
        /// <summary>
        /// The ease is ignored here, so every tween runs linearly; DOTween's default ease is
        /// OutQuad.
        /// </summary>
        public Tween SetEase(Ease ease) => this;
        public Tween SetLoops(int loops) { this.loops = loops; return this; }

        internal void finish()
        {
            apply(1f);
            DOTween.tweens.Remove(this);
            complete?.Invoke();
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> tweens = new List<Tween>();

        internal static Tween add(Transform target, float duration, Action<float> apply)
        {
            Tween tween = new Tween { target = target, duration = duration, apply = apply };
            tweens.Add(tween);
            return tween;
        }

        internal static void update(float deltaTime)
        {
            foreach (Tween t in tweens.ToList())
            {
                if (!tweens.Contains(t)) continue;
                t.elapsed += deltaTime;
                if (t.loops >= 0 && t.elapsed >= t.duration * t.loops) t.finish();
                else t.apply(t.elapsed % t.duration / t.duration);
            }
        }
    }

    public static class ShortcutExtensions
    {
        public static Tween DOScale(this Transform target, float endValue, float duration)
        {
            Vector3 from = target.localScale;
            return DOTween.add(target, duration, t => target.localScale = Vector3.Lerp(from, new Vector3(endValue, endValue, endValue), t));
        }

        public static Tween DOMove(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 from = target.position;
            return DOTween.add(target, duration, t => target.position = Vector3.Lerp(from, endValue, t));
        }

        public static Tween DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode)
        {
            Vector3 from = target.localEulerAngles;
            return DOTween.add(target, duration, t => target.localEulerAngles = Vector3.Lerp(from, endValue, t));
        }

        public static void DOKill(this Transform target, bool complete)
        {
            foreach (Tween t in DOTween.tweens.Where(t => t.target == target).ToList())
            {
                if (complete) t.finish();
                else DOTween.tweens.Remove(t);
            }
        }
    }
}
