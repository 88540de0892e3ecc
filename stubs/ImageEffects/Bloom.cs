// Stand-in for Unity's Standard Assets image effect Bloom (a screen effect): a plain component.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
    public class Bloom : MonoBehaviour
    {
    }
}
