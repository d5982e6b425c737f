// Stand-in for Unity's UI: Button, whose click the start makes.
using System;

namespace UnityEngine.UI {
    public class Button : MonoBehaviour {
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        internal override void Copied() {
            onClick = new ButtonClickedEvent();
        }

        /// <summary>
        /// The listeners that a click calls, in the order they were added.
        /// </summary>
        public class ButtonClickedEvent {
            Action listeners;

            public void AddListener(Action call) {
                listeners += call;
            }

            public void Invoke() {
                if (listeners != null) {
                    listeners();
                }
            }
        }
    }
}
