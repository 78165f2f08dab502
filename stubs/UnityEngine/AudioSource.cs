// Stand-in for the Unity engine: AudioSource. Not Unity's code. No sound is made: a clip counts as
// playing from Play until Stop.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        bool playing;

        public bool isPlaying
        {
            get { return playing; }
        }

        public void Play()
        {
            playing = clip != null;
        }

        public void Stop()
        {
            playing = false;
        }
    }
}
