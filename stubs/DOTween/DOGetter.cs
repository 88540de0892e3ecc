// Stand-in for DOTween (DG.Tweening.Core): the getter a generic tween reads its start value from.
namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();
}
