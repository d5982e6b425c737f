// Stand-in for the Unity engine: Time.
namespace UnityEngine {
    public static class Time {
        public static float deltaTime;
    }
}
