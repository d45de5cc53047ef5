// A small working replacement for DOTween's Tweener: moves a transform's localScale.y to its end
// value over the frames that Host.RunFrame runs, then calls onComplete once.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public class Tweener
    {
        private static readonly List<Tweener> running = new List<Tweener>();
        public TweenCallback onComplete;
        private readonly Transform target;
        private readonly float from;
        private readonly float to;
        private readonly float duration;
        private float elapsed;

        internal Tweener(Transform target, float to, float duration)
        {
            this.target = target;
            from = target.localScale.y;
            this.to = to;
            this.duration = duration;
            running.Add(this);
        }

        internal static void Step(float seconds)
        {
            foreach (Tweener tween in running.ToArray())
            {
                tween.elapsed += seconds;
                float done = tween.duration <= 0f ? 1f : Math.Min(1f, tween.elapsed / tween.duration);
                // Linear here; DOTween eases with OutQuad by default.
                tween.target.localScale.y = tween.from + (tween.to - tween.from) * done;
                if (done >= 1f)
                {
                    running.Remove(tween);
                    if (tween.onComplete != null)
                    {
                        tween.onComplete();
                    }
                }
            }
        }
    }
}
