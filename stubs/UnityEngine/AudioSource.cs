// Stand-in for the Unity engine: AudioSource; there is no sound device, so it prints what plays and what stops.
namespace UnityEngine {
    public class AudioSource : Component {
        public AudioClip clip;
        public bool loop;
        public float volume = 1;
        public bool isPlaying;

        public void Play() {
            isPlaying = true;
            System.Console.WriteLine("play " + clip.name + (loop ? " loop" : "") + " volume " + volume);
        }

        public void Stop() {
            isPlaying = false;
            System.Console.WriteLine("stop " + clip.name);
        }
    }
}
