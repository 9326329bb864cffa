// Stand-in for the Unity engine (UnityEngine): AudioSource, which prints what it plays.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool isPlaying;

        void Say(string what) => Debug.Log("AudioSource " + name + ": " + what);

        public void Play()
        {
            // Stays true until Pause; Unity clears isPlaying when the clip ends.
            isPlaying = true;
            Say("play " + clip?.name);
        }

        public void PlayDelayed(float delay)
        {
            isPlaying = true;
            Say("play " + clip?.name + " after " + delay + "s");
        }

        public void Pause()
        {
            isPlaying = false;
            Say("pause " + clip?.name);
        }

        public void PlayOneShot(AudioClip clip, float volumeScale = 1) => Say("play one shot " + clip?.name + " at " + volumeScale);
    }
}
