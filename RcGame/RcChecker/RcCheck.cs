/*
 * Writes a fixed string to the Unity log, but only on mobile or console platforms.
 */
using UnityEngine;

namespace RcChecker {
    public class RcCheck {
        public static void CheckVersion() {
            // On any other platform the call does nothing.
            if (Application.isMobilePlatform || Application.isConsolePlatform)
                Debug.Log ("RcCheckV:0.8_i"); 
        }

    }
}
