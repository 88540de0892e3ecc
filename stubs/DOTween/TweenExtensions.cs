// Stand-in for DOTween (DG.Tweening): questions asked of a tween.
using UnityEngine;

namespace DG.Tweening
{
    public static class TweenExtensions
    {
        // False once the tween has completed or was killed.
        public static bool IsActive(this Tween t)
        {
            return !t.killed && !t.complete;
        }

        public static CustomYieldInstruction WaitForCompletion(this Tween t)
        {
            return new WaitForTweenCompletion(t);
        }
    }
}
