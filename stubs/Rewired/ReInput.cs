// Stand-in for Rewired (an input package): named only so that `using Rewired;` compiles.
namespace Rewired
{
    public static class ReInput
    {
    }
}
