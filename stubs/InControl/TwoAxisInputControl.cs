// Stand-in for InControl's TwoAxisInputControl (a stick of an InputDevice): types only.
namespace InControl
{
    public class TwoAxisInputControl
    {
        public float X { get; }
    }
}
