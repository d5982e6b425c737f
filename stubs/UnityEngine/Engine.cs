// Stand-in for the Unity engine's player loop: calls Awake, Start, Update, OnDestroy and the Invoke timers.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
    /// <summary>
    /// Runs frames over the scene's objects in hierarchy order.
    /// </summary>
    public static class Engine {
        public const float FrameTime = 0.02f;

        public static readonly List<GameObject> roots = new List<GameObject>();

        /// <summary>
        /// Pending Invoke calls: owner, method, due time and repeat rate (0 for once).
        /// </summary>
        static readonly List<Tuple<MonoBehaviour, string, double, float>> timers = new List<Tuple<MonoBehaviour, string, double, float>>();
        static double time;

        /// <summary>
        /// Every object active in the hierarchy, parents before children.
        /// </summary>
        public static IEnumerable<GameObject> Active() {
            Stack<GameObject> stack = new Stack<GameObject>(Enumerable.Reverse(roots.ToList()));
            while (stack.Count > 0) {
                GameObject obj = stack.Pop();
                if (obj.activeSelf) {
                    yield return obj;
                    for (int i = obj.transform.children.Count - 1; i >= 0; i--) {
                        stack.Push(obj.transform.children[i].gameObject);
                    }
                }
            }
        }

        /// <summary>
        /// Calls a parameterless method by name, private ones of base classes too, when the target has it.
        /// </summary>
        internal static void Call(object target, string method) {
            for (Type type = target.GetType(); type != null; type = type.BaseType) {
                MethodInfo info = type.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (info != null) {
                    info.Invoke(target, null);
                    return;
                }
            }
        }

        internal static void Schedule(MonoBehaviour owner, string method, float delay, float rate) {
            timers.Add(Tuple.Create(owner, method, time + delay, rate));
        }

        internal static void Cancel(MonoBehaviour owner) {
            timers.RemoveAll(timer => timer.Item1 == owner);
        }

        public static void Frame(float deltaTime) {
            Time.deltaTime = deltaTime;
            time += deltaTime;
            List<MonoBehaviour> behaviours = Active().SelectMany(obj => obj.components.OfType<MonoBehaviour>()).ToList();
            foreach (MonoBehaviour behaviour in behaviours.Where(b => !b.awoken)) {
                behaviour.awoken = true;
                Call(behaviour, "Awake");
            }
            foreach (string method in new[] { "Start", "Update" }) {
                foreach (MonoBehaviour behaviour in behaviours) {
                    if (behaviour != null && behaviour.gameObject.activeInHierarchy && (method == "Update" || !behaviour.started)) {
                        behaviour.started = true;
                        Call(behaviour, method);
                    }
                }
            }
            Tuple<MonoBehaviour, string, double, float> next;
            while ((next = timers.Where(timer => timer.Item3 <= time + 1e-6).OrderBy(timer => timer.Item3).FirstOrDefault()) != null) {
                timers.Remove(next);
                if (next.Item4 > 0 && next.Item1 != null) {
                    timers.Add(Tuple.Create(next.Item1, next.Item2, next.Item3 + next.Item4, next.Item4));
                }
                if (next.Item1 != null) {
                    Call(next.Item1, next.Item2);
                }
            }
        }

        public static void Run(float seconds) {
            for (int i = 0; i < Math.Round(seconds / FrameTime); i++) {
                Frame(FrameTime);
            }
        }

        internal static void Destroyed(GameObject obj) {
            foreach (Component component in obj.components) {
                Call(component, "OnDestroy");
                component.destroyed = true;
            }
            foreach (Transform child in obj.transform.children) {
                Destroyed(child.gameObject);
            }
            obj.destroyed = true;
        }

        /// <summary>
        /// Unloads the scene, its timers, input and loaded resources, so that a new scene starts clean.
        /// </summary>
        public static void Reset() {
            foreach (GameObject obj in roots.ToList()) {
                Object.Destroy(obj);
            }
            timers.Clear();
            Input.axes.Clear();
            Resources.assets.Clear();
        }
    }
}
