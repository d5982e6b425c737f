// Stand-in for the Unity engine: HideInInspector.
namespace UnityEngine {
    public class HideInInspector : System.Attribute {
    }
}
