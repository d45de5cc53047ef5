/*
 * Passes an information message to Unity's debug log.
 */
using UnityEngine;

namespace Utils
{
    public static class Logger
    {
        public static void LogInfo(string msg)
        {
            Debug.Log(msg);
        }
    }
}
