// Stand-in for the Unity engine: Transform, positions only (no rotation); a parent's scale is not applied.
using System.Collections.Generic;

namespace UnityEngine {
    public class Transform : Component {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;

        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;

        public Vector3 position {
            get {
                return parent == null ? localPosition : parent.position + localPosition;
            }
            set {
                localPosition = parent == null ? value : value - parent.position;
            }
        }

        /// <summary>
        /// Setting the parent keeps the world position, as in Unity.
        /// </summary>
        public Transform parent {
            get {
                return parentTransform;
            }
            set {
                Vector3 world = position;
                if (parentTransform == null) {
                    Engine.roots.Remove(gameObject);
                } else {
                    parentTransform.children.Remove(this);
                }
                parentTransform = value;
                if (value == null) {
                    Engine.roots.Add(gameObject);
                } else {
                    value.children.Add(this);
                }
                position = world;
            }
        }

        /// <summary>
        /// In this stub, only direct children are matched by exact name, unlike Unity's
        /// Transform.Find, which also accepts a slash-separated path to a deeper child.
        /// </summary>
        public Transform Find(string name) {
            return children.Find(child => child.name == name);
        }
    }
}
