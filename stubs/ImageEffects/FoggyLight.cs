// Stand-in for the FoggyLight light effect (a renderer): a plain component holding its value.
using UnityEngine;

public class FoggyLight : MonoBehaviour
{
    public float PointLightIntensity;
}
