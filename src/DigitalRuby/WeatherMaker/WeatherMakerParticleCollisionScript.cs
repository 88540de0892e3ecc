// Adds an explosion effect when particles with collider hit a collider in your scene
// Requires Unity native particle system with CPU collision enabled
// Attach this component to the particle system game object

using UnityEngine;
using System.Collections.Generic;

namespace DigitalRuby.WeatherMaker
{
    /// <summary>
    /// GetComponent in Start relies on this attribute.
    /// </summary>
    [RequireComponent(typeof(ParticleSystem))]
    public class WeatherMakerParticleCollisionScript : MonoBehaviour
    {
        // the particle system to initiate collisions with other colliders
        private ParticleSystem collisionParticleSystem;

        // you need to create an explosion particle system in your scene and assign it here
        [Tooltip("Explosion particle system")]
        public ParticleSystem ExplosionParticleSystem;

        // all collision events currently on this particle system
        private readonly List<ParticleCollisionEvent> collisionEvents = new List<ParticleCollisionEvent>();

        private void Start()
        {
            // get reference to the native particle system installed on this game object
            collisionParticleSystem = GetComponent<ParticleSystem>();
        }

        private void Update()
        {
        }

        /// <summary>
        /// Unity calls this only when collision messages are enabled on the emitter.
        /// </summary>
        private void OnParticleCollision(GameObject obj)
        {
            // you need an explosion to be available for any effects to appear
            if (ExplosionParticleSystem != null)
            {
                // get all collision events, iterate and emit explosion
                int numCollisionEvents = collisionParticleSystem.GetCollisionEvents(obj, collisionEvents);
                ParticleSystem.EmissionModule psEmission = ExplosionParticleSystem.emission;
                for (int i = 0; i < numCollisionEvents; i++)
                {
                    ParticleCollisionEvent collision = collisionEvents[i];
                    Vector3 pos = collision.intersection;
                    // The one explosion system is moved before each Emit, so every burst starts at
                    // its own impact point; emitted particles keep the position they were given.
                    ExplosionParticleSystem.transform.position = pos;
                    // Random.Range with ints excludes the upper bound, so +1 makes constantMax
                    // reachable; e.g. rate 5..10 emits 5 to 10 particles. The casts truncate
                    // fractional rates.
                    ExplosionParticleSystem.Emit(Random.Range((int)psEmission.rate.constantMin, (int)psEmission.rate.constantMax + 1));
                }
            }
        }
    }
}
