// Stand-in for DOTween (DG.Tweening): a tween of one value, linear from the value found when it starts.
using System;

namespace DG.Tweening
{
    public class Tweener : Tween
    {
        readonly float duration;
        // Reads the start value and answers the setter by lerp factor (0 start, 1 end).
        readonly Func<Action<float>> begin;
        Action<float> set;
        float elapsed;

        internal Tweener(float duration, Func<Action<float>> begin)
        {
            this.duration = duration;
            this.begin = begin;
        }

        internal override float Run(float dt)
        {
            if (set == null) set = begin();
            elapsed += dt;
            // Ends within a hair of its duration, so that summed frame times of 0.02 end a 0.1 s tween in 5 frames.
            bool end = elapsed >= duration - 0.0001f;
            float p = end ? 1 : elapsed / duration;
            if (loopType == LoopType.Yoyo && completedLoops % 2 == 1) set(1 - p);
            else set(p);
            return end ? Math.Max(0, elapsed - duration) : -1;
        }

        internal override void Rewind()
        {
            elapsed = 0;
        }
    }
}
