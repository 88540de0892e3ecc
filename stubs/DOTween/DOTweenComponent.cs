// Stand-in for DOTween (DG.Tweening.Core): the runner on the hidden "[DOTween]" object that advances the tweens.
using UnityEngine;

namespace DG.Tweening.Core
{
    public class DOTweenComponent : MonoBehaviour
    {
        void Update()
        {
            // A snapshot: callbacks may make new tweens (they start next frame) or append some to a sequence.
            foreach (Tween t in DOTween.tweens.ToArray())
            {
                if (t.IsActive() && !t.sequenced && t.createdFrame != Time.frameCount)
                    t.Advance(t.isIndependentUpdate ? Time.unscaledDeltaTime : Time.deltaTime);
            }
            DOTween.tweens.RemoveAll(t => !t.IsActive());
        }

        void OnDestroy()
        {
            foreach (Tween t in DOTween.tweens)
                t.killed = true;
            DOTween.tweens.Clear();
        }
    }
}
