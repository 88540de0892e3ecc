// Stand-in for DOTween (DG.Tweening): the yield instruction of WaitForCompletion.
using UnityEngine;

namespace DG.Tweening
{
    public class WaitForTweenCompletion : CustomYieldInstruction
    {
        readonly Tween tween;

        public WaitForTweenCompletion(Tween tween)
        {
            this.tween = tween;
        }

        // Waits while the tween is alive and not complete.
        public override bool keepWaiting => tween.IsActive();
    }
}
