// Stand-in for InControl's InputControl (a button of an InputDevice): types only.
namespace InControl
{
    public class InputControl
    {
        public bool WasPressed { get; }
    }
}
