// Stand-in for the Unity engine: Component.
namespace UnityEngine {
    public class Component : Object {
        /// <summary>
        /// Settable here; in Unity, gameObject is a read-only property.
        /// </summary>
        public GameObject gameObject;

        public Transform transform {
            get {
                return gameObject.transform;
            }
        }

        public override string name {
            get {
                return gameObject.name;
            }
            set {
                gameObject.name = value;
            }
        }

        public T GetComponent<T>() where T : Component {
            return gameObject.GetComponent<T>();
        }
    }
}
