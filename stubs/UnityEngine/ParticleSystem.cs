// Stand-in for the Unity engine (UnityEngine): a particle system as state only; no particle moves.
using System.Collections.Generic;

namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        bool playing;
        float rateMin, rateMax;
        List<(GameObject other, ParticleCollisionEvent ev, int frame)> collisions;

        public bool isPlaying => playing;
        public int particleCount { get; private set; }

        public void Play() => playing = true;
        public void Stop() => playing = false;
        public void Emit(int count) => particleCount += count;

        public EmissionModule emission => new EmissionModule(this);

        // Host: a collision of this system's particles with other, answered by GetCollisionEvents in this frame.
        public void AddCollisionEvent(GameObject other, Vector3 intersection)
        {
            if (collisions == null)
                collisions = new List<(GameObject, ParticleCollisionEvent, int)>();
            collisions.Add((other, new ParticleCollisionEvent { intersection = intersection }, Time.frameCount));
        }

        public int GetCollisionEvents(GameObject other, List<ParticleCollisionEvent> collisionEvents)
        {
            collisionEvents.Clear();
            if (collisions != null)
            {
                collisions.RemoveAll(c => c.frame != Time.frameCount);
                foreach (var c in collisions)
                {
                    if (c.other == other)
                        collisionEvents.Add(c.ev);
                }
            }
            return collisionEvents.Count;
        }

        // A view on its system, as in Unity: writing it changes the system.
        public struct EmissionModule
        {
            readonly ParticleSystem system;

            internal EmissionModule(ParticleSystem system) { this.system = system; }

            public MinMaxCurve rate
            {
                get => new MinMaxCurve(system.rateMin, system.rateMax);
                set { system.rateMin = value.constantMin; system.rateMax = value.constantMax; }
            }
        }

        public struct MinMaxCurve
        {
            public float constantMin;
            public float constantMax;

            public MinMaxCurve(float min, float max) { constantMin = min; constantMax = max; }
        }
    }
}
