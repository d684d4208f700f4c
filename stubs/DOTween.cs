// Stand-in for the DOTween tween library (DG.Tweening): the one tween that the scripts start.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        /// <summary>Moves the transform to endValue over duration seconds, frame by frame.</summary>
        public static void DOMove(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 start = target.position;
            float elapsed = 0;
            Engine.tweens.Add(() =>
            {
                if (target == null)
                {
                    return true;
                }
                elapsed += Time.deltaTime;
                float done = Math.Min(elapsed / duration, 1f);
                target.position = start + (endValue - start) * done;
                return done >= 1f;
            });
        }
    }
}
