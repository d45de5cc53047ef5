// Stand-in for Unity's AudioSource, the speaker: there is no device here, so it prints what would sound.
using System;

namespace UnityEngine
{
    public class AudioSource : MonoBehaviour
    {
        public AudioClip clip;
        public bool loop;

        public void Play()
        {
            Console.WriteLine("sound: play " + Name(clip) + (loop ? " (loop)" : ""));
        }

        public void Stop()
        {
            Console.WriteLine("sound: stop " + Name(clip));
        }

        public void PlayOneShot(AudioClip oneShot)
        {
            Console.WriteLine("sound: play " + Name(oneShot));
        }

        private static string Name(AudioClip audio)
        {
            return audio == null ? "(none)" : audio.name;
        }
    }
}
