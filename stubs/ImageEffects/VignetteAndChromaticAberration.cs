// Stand-in for Unity's Standard Assets image effect VignetteAndChromaticAberration (a screen effect): a plain component holding its value.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
    public class VignetteAndChromaticAberration : MonoBehaviour
    {
        public float intensity = 0.036f;
    }
}
