// Stand-in for the Unity Ads SDK: the outcome of a video.
namespace UnityEngine.Advertisements {
    public enum ShowResult {
        Failed,
        Skipped,
        Finished
    }
}
