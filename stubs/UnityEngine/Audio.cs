// Stand-in for the Unity engine's audio: the speaker is the console, which shows each clip played.
using System;

namespace UnityEngine
{
    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public bool mute;
        public AudioClip clip;

        public void Play()
        {
            PlayOneShot(clip);
        }

        public void PlayOneShot(AudioClip sound)
        {
            if (!mute)
            {
                Console.WriteLine("(sound) " + sound.name);
            }
        }
    }
}
