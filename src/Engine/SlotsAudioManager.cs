using UnityEngine;

namespace Engine
{
    /// <summary>
    /// Plays the game's sounds on AudioSources of an object kept across levels; a missing clip
    /// plays nothing.
    /// </summary>
    public class SlotsAudioManager
    {
        private static SlotsAudioManager instance;
        private GameObject speaker;

        public static SlotsAudioManager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new SlotsAudioManager();
                }
                return instance;
            }
        }

        public void PlaySound(string sound, string machine)
        {
            Play(Resources.Load("Audio/" + machine + "/" + sound) as AudioClip);
        }

        public void Play(AudioClip clip)
        {
            if (clip != null)
            {
                Source(clip, 1f).Play();
            }
        }

        /// <summary>
        /// Loops the clip at the volume; the delay and fade-in are not rebuilt, it starts at once.
        /// </summary>
        public AudioSource Loop(AudioClip clip, float volume, float delay, float fade)
        {
            if (clip == null)
            {
                return null;
            }
            var source = Source(clip, volume);
            source.loop = true;
            source.Play();
            return source;
        }

        private AudioSource Source(AudioClip clip, float volume)
        {
            if (!speaker)
            {
                speaker = new GameObject("SlotsAudioManager");
                Object.DontDestroyOnLoad(speaker);
            }
            var source = speaker.AddComponent<AudioSource>();
            source.clip = clip;
            source.volume = volume;
            return source;
        }
    }
}
