using UnityEngine;

/// <summary>
/// One shared instance of T; when nothing has set it, the first read creates a GameObject holding a T.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour {

    static T instance;

    public static T Instance {
        get {
            if (null == instance) {
                instance = new GameObject(typeof(T).Name).AddComponent<T>();
            }
            return instance;
        }
        set {
            instance = value;
        }
    }
}
