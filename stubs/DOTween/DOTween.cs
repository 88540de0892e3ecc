// Stand-in for DOTween (DG.Tweening): makes tweens and keeps the live ones for the runner.
using System.Collections.Generic;
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTween
    {
        // Live tweens not inside a sequence; DOTweenComponent advances them every frame.
        internal static readonly List<Tween> tweens = new List<Tween>();
        static DOTweenComponent runner;

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            // s * (1 - f) + e * f lands exactly on s at 0 and on e at 1.
            return new Tweener(duration, () => { float s = getter(); return f => setter(s * (1 - f) + endValue * f); });
        }

        public static Tweener To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
        {
            return new Tweener(duration, () => { Vector3 s = getter(); return f => setter(s * (1 - f) + endValue * f); });
        }

        public static Sequence Sequence()
        {
            return new Sequence();
        }

        // The runner is made on first use and again after it was destroyed (its OnDestroy drops every tween).
        internal static void Add(Tween t)
        {
            if (runner == null)
            {
                GameObject go = new GameObject("[DOTween]");
                Object.DontDestroyOnLoad(go);
                runner = go.AddComponent<DOTweenComponent>();
            }
            tweens.Add(t);
        }
    }
}
