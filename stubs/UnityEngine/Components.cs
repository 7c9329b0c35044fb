// Stand-in for the Unity engine's built-in components: Collider, Rigidbody, Camera, Animator and
// ParticleSystem. They hold their state; nothing is simulated or drawn.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
    }

    public class Camera : Component
    {
        public static Camera main => GameObject.scene.FirstOrDefault(g => g.tag == "MainCamera" && g.activeInHierarchy)?.GetComponent<Camera>();
    }

    public class Animator : Component
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public float speed { get; set; } = 1;

        /// <summary>The state last played; not the engine's own member.</summary>
        public string playedState { get; private set; }

        public void SetBool(string name, bool value)
        {
            bools[name] = value;
        }

        public bool GetBool(string name)
        {
            return bools.TryGetValue(name, out var value) && value;
        }

        public void Play(string stateName)
        {
            playedState = stateName;
        }
    }

    public enum ParticleSystemTriggerEventType
    {
        Enter
    }

    public class ParticleSystem : Component
    {
        public struct Particle
        {
        }

        List<Particle> entered = new List<Particle>();
        int enteredFrame = -1;

        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }

        /// <summary>Gives the particles set for this event in this frame.</summary>
        public int GetTriggerParticles(ParticleSystemTriggerEventType type, List<Particle> particles)
        {
            particles.Clear();
            if (enteredFrame == Time.frameCount)
            {
                particles.AddRange(entered);
            }
            return particles.Count;
        }

        /// <summary>The host reports here the particles that entered a trigger in this frame.</summary>
        public void SetTriggerParticles(ParticleSystemTriggerEventType type, List<Particle> particles)
        {
            entered = particles.ToList();
            enteredFrame = Time.frameCount;
        }
    }
}
