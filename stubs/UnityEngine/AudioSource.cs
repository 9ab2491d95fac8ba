// Stand-in for Unity's AudioSource: it keeps what it plays and at what volume; no sound is made.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool loop;

        public void Play()
        {
        }
    }
}
