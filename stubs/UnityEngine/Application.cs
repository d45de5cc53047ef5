// Stand-in for Unity's Application: the host sets the platform and identifier; there is no
// device here, so OpenURL prints the address.
using System;

namespace UnityEngine
{
    public static class Application
    {
        public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
        public static string identifier = "";

        public static void OpenURL(string url)
        {
            Console.WriteLine("OpenURL " + url);
        }
    }
}
