// Stand-in for the Unity engine: AudioClip; audio is a blank placeholder with a name.
namespace UnityEngine {
    public class AudioClip : Object {
    }
}
