// Stand-in for the Unity engine: GameObject, a named holder of components in the scene.
using System;
using System.Collections.Generic;

namespace UnityEngine {
    public class GameObject : Object {
        internal readonly List<Component> components = new List<Component>();
        bool active = true;

        public Transform transform { get; private set; }

        public GameObject(string name) {
            this.name = name;
            AddComponent<Transform>();
            Engine.roots.Add(this);
        }

        public GameObject gameObject {
            get {
                return this;
            }
        }

        public bool activeSelf {
            get {
                return active;
            }
        }

        public bool activeInHierarchy {
            get {
                return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
            }
        }

        /// <summary>
        /// Only sets the flag; Unity's SetActive also runs OnEnable or OnDisable, while here Awake
        /// and Start wait for the next Engine.Frame.
        /// </summary>
        public void SetActive(bool value) {
            active = value;
        }

        public T GetComponent<T>() where T : Component {
            foreach (Component component in components) {
                if (component is T) {
                    return (T)component;
                }
            }
            return null;
        }

        public T AddComponent<T>() where T : Component {
            return (T)AddComponent(typeof(T));
        }

        /// <summary>
        /// A transform added to a new object, such as a RectTransform, takes the place of its plain one.
        /// </summary>
        public Component AddComponent(Type type) {
            Component component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            if (component is Transform) {
                components.Remove(transform);
                transform = (Transform)component;
            }
            components.Add(component);
            return component;
        }
    }
}
