/*
 * Static wrappers over Unity's Debug logging, plus one variant that tags messages with the frame
 * number.
 */
using UnityEngine;

namespace JalveTia.Util {
    public static class Debugger {
        //-------------------------------------------------------
        public static void LogAtFrame(string infor) {
            // Prefixes the message with the current frame number in brackets, for example
            // [120]hit, so logs can be matched to frames.
            Debug.Log("[" + Time.frameCount + "]" + infor);
        }
        public static void Log(string infor) {
            Debug.Log(infor);
        }
        public static void LogWarning(string infor) {
            Debug.LogWarning(infor);
        }
        public static void LogError(string infor) {
            Debug.LogError(infor);
        }
        //-------------------------------------------------------
    }
}
