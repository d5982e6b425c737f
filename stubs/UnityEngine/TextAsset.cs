// Stand-in for the Unity engine: TextAsset.
namespace UnityEngine {
    public class TextAsset : Object {
        public string text;
    }
}
