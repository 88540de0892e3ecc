// Stand-in for DOTween (DG.Tweening.Plugins.Options): named only so that its using line compiles.
namespace DG.Tweening.Plugins.Options
{
    public struct FloatOptions
    {
    }
}
