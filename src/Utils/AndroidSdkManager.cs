/*
 * Opens the store page of the running app, building the market address with Application.identifier
 * as its id.
 */
using UnityEngine;

namespace Utils
{
    public class AndroidSdkManager
    {
        private static AndroidSdkManager _instance;

        public static AndroidSdkManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new AndroidSdkManager();
                }

                return _instance;
            }
        }

        // Opens this game's page in the store.
        public void GotoPlayStore()
        {
            Application.OpenURL("market://details?id=" + Application.identifier);
        }
    }
}
