// Stand-in for the Unity engine's sound: AudioClip and AudioSource. Sound leaves the machine, so
// each play writes one line to standard output naming the clip.
using System;

namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = (float)lengthSamples / frequency };
        }
    }

    public class AudioSource : Component
    {
        DateTime? playEnd;

        public AudioClip clip { get; set; }

        public bool isPlaying => playEnd.HasValue && DateTime.UtcNow < playEnd;

        public void Play()
        {
            if (clip == null)
            {
                return;
            }
            Console.WriteLine("sound: " + clip.name);
            playEnd = DateTime.UtcNow.AddSeconds(clip.length);
        }

        /// <summary>
        /// Pause ends playback here like Stop; Unity keeps the position for UnPause.
        /// </summary>
        public void Pause()
        {
            playEnd = null;
        }

        public void Stop()
        {
            playEnd = null;
        }

        public void PlayOneShot(AudioClip clip)
        {
            Console.WriteLine("sound: " + clip.name);
        }

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume = 1)
        {
            Console.WriteLine("sound: " + clip?.name + " at " + position);
        }
    }
}
