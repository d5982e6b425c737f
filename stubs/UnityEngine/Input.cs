// Stand-in for the Unity engine: Input axes, held at the values that the start's `axis` command sets.
using System.Collections.Generic;

namespace UnityEngine {
    public static class Input {
        public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static float GetAxis(string axisName) {
            float value;
            axes.TryGetValue(axisName, out value);
            return value;
        }
    }
}
