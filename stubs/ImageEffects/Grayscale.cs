// Stand-in for Unity's Standard Assets image effect Grayscale (a screen effect): a plain component holding its value.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
    public class Grayscale : MonoBehaviour
    {
        public float rampOffset;
    }
}
