// Stand-in for Unity's Standard Assets image effect Blur (a screen effect): a plain component.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
    public class Blur : MonoBehaviour
    {
    }
}
