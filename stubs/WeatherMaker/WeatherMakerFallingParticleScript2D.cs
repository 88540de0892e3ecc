// Stand-in for Weather Maker's WeatherMakerFallingParticleScript2D (falling snow or rain, a renderer): a plain component holding its value.
using UnityEngine;

namespace DigitalRuby.WeatherMaker
{
    public class WeatherMakerFallingParticleScript2D : MonoBehaviour
    {
        public float Intensity;
    }
}
