// Stand-in for InControl's InputDevice (a game pad): types only, nothing reads one.
namespace InControl
{
    public class InputDevice
    {
        public TwoAxisInputControl LeftStick { get; } = new TwoAxisInputControl();
        public InputControl Action1 { get; } = new InputControl();
    }
}
