// Stand-in for DOTween (DG.Tweening): tweens played one after another.
using System.Collections.Generic;

namespace DG.Tweening
{
    public class Sequence : Tween
    {
        internal readonly List<Tween> tweens = new List<Tween>();
        int index;

        internal Sequence()
        {
        }

        // Time left over when one tween ends carries into the next; a killed tween kills the sequence.
        internal override float Run(float dt)
        {
            for (; index < tweens.Count; index++)
            {
                dt = tweens[index].Advance(dt);
                if (tweens[index].killed) killed = true;
                if (dt < 0) return -1;
            }
            return dt;
        }

        // Every loop replays the tweens from the start values they took the first time (as Restart).
        internal override void Rewind()
        {
            index = 0;
            foreach (Tween t in tweens)
            {
                t.elapsedDelay = 0;
                t.completedLoops = 0;
                t.complete = false;
                t.Rewind();
            }
        }
    }
}
