// Stand-in for DOTween (DG.Tweening): the base of tweens and sequences (delay, loops, completion).
using UnityEngine;

namespace DG.Tweening
{
    public abstract class Tween
    {
        // The component a shortcut was made on; the tween is killed silently once it is destroyed.
        public object target;
        public TweenCallback onComplete;
        internal float delay, elapsedDelay;
        internal bool isIndependentUpdate;
        internal int loops = 1, completedLoops;
        internal LoopType loopType;
        internal bool complete, killed, sequenced;
        internal readonly int createdFrame;

        internal Tween()
        {
            createdFrame = Time.frameCount;
            DOTween.Add(this);
        }

        // Moves one loop on by dt; answers the time left over once the loop ends, or -1 while it runs.
        internal abstract float Run(float dt);

        // Goes back to the start of a loop.
        internal abstract void Rewind();

        // Moves the tween on by dt; answers the time left over once it completes, or -1 while it runs.
        internal float Advance(float dt)
        {
            if (target is UnityEngine.Object o && o == null)
            {
                killed = true;
                return -1;
            }
            if (elapsedDelay < delay)
            {
                elapsedDelay += dt;
                if (elapsedDelay < delay - 0.0001f) return -1;
                dt = Mathf.Max(0, elapsedDelay - delay);
            }
            float left = Run(dt);
            while (left >= 0 && !killed)
            {
                if (++completedLoops >= loops && loops > 0)
                {
                    complete = true;
                    onComplete?.Invoke();
                    return left;
                }
                Rewind();
                // A loop of no length goes on at the next update, not again now.
                float before = left;
                if (left == 0 || (left = Run(left)) == before) return -1;
            }
            return -1;
        }
    }
}
