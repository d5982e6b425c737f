// Stand-in for the Unity engine: ScriptableObject, a data asset.
namespace UnityEngine {
    public class ScriptableObject : Object {
    }
}
