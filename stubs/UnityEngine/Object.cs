// Stand-in for the Unity engine: UnityEngine.Object, with Unity's "destroyed equals null" and prefab copies.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
    /// <summary>
    /// Base of everything the engine owns; a destroyed object compares equal to null.
    /// </summary>
    public class Object {
        public virtual string name { get; set; }
        internal bool destroyed;

        /// <summary>
        /// This matches Unity's rule that a destroyed object equals null, but here destroyed is set
        /// at once by Destroy.
        /// </summary>
        public static bool operator ==(Object a, Object b) {
            bool aNull = (object)a == null || a.destroyed;
            bool bNull = (object)b == null || b.destroyed;
            return aNull || bNull ? aNull && bNull : (object)a == (object)b;
        }

        public static bool operator !=(Object a, Object b) {
            return !(a == b);
        }

        public override bool Equals(object other) {
            return base.Equals(other);
        }

        public override int GetHashCode() {
            return base.GetHashCode();
        }

        /// <summary>
        /// Called on a component's copy so that it owns its state, such as a button's listeners.
        /// </summary>
        internal virtual void Copied() {
        }

        /// <summary>
        /// Copies the object with its components and children; references inside the copy point at the copy.
        /// </summary>
        public static GameObject Instantiate(GameObject original) {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = Copy(original, null, map);
            foreach (Component obj in map.Values.OfType<Component>()) {
                for (Type type = obj.GetType(); type != typeof(Object); type = type.BaseType) {
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
                        object value = field.GetValue(obj);
                        Object mapped;
                        if (value is Object && map.TryGetValue((Object)value, out mapped)) {
                            field.SetValue(obj, mapped);
                        } else if (value is Object[]) {
                            Array array = ((Array)value).Clone() as Array;
                            for (int i = 0; i < array.Length; i++) {
                                if (map.TryGetValue((Object)array.GetValue(i), out mapped)) {
                                    array.SetValue(mapped, i);
                                }
                            }
                            field.SetValue(obj, array);
                        }
                    }
                }
            }
            return copy;
        }

        static GameObject Copy(GameObject original, Transform parent, Dictionary<Object, Object> map) {
            // Unity names the root copy after the original with "(Clone)" appended; this stub
            // keeps the original name unchanged.
            GameObject copy = new GameObject(original.name);
            map[original] = copy;
            if (original.transform is RectTransform) {
                copy.AddComponent<RectTransform>();
            }
            map[original.transform] = copy.transform;
            copy.transform.parent = parent;
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localScale = original.transform.localScale;
            copy.SetActive(original.activeSelf);
            foreach (Component component in original.components) {
                if (!(component is Transform)) {
                    Component clone = (Component)component.MemberwiseClone();
                    clone.gameObject = copy;
                    clone.Copied();
                    copy.components.Add(clone);
                    map[component] = clone;
                }
            }
            foreach (Transform child in original.transform.children) {
                Copy(child.gameObject, copy.transform, map);
            }
            return copy;
        }

        /// <summary>
        /// Unity delays destruction until after the current frame's update; this stub marks the
        /// object destroyed immediately, so it compares equal to null right away.
        /// </summary>
        public static void Destroy(Object obj) {
            GameObject gameObject = obj as GameObject;
            if (gameObject != null) {
                gameObject.transform.parent = null;
                Engine.roots.Remove(gameObject);
                Engine.Destroyed(gameObject);
            }
            obj.destroyed = true;
        }
    }
}
