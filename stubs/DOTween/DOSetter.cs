// Stand-in for DOTween (DG.Tweening.Core): the setter a generic tween writes its value through.
namespace DG.Tweening.Core
{
    public delegate void DOSetter<in T>(T pNewValue);
}
