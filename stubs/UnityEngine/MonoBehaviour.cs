// Stand-in for the Unity engine: MonoBehaviour; the engine loop calls its Awake, Start, Update and OnDestroy.
namespace UnityEngine {
    public class MonoBehaviour : Component {
        internal bool awoken;
        internal bool started;

        public void Invoke(string methodName, float time) {
            Engine.Schedule(this, methodName, time, 0);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate) {
            Engine.Schedule(this, methodName, time, repeatRate);
        }

        public void CancelInvoke() {
            Engine.Cancel(this);
        }

        /// <summary>
        /// The first active component of that type in the scene.
        /// </summary>
        public static T FindObjectOfType<T>() where T : Component {
            foreach (GameObject obj in Engine.Active()) {
                T component = obj.GetComponent<T>();
                if (component != null) {
                    return component;
                }
            }
            return null;
        }
    }
}
