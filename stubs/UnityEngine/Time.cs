// Stand-in for Unity's Time: Host.RunFrame sets the frame's length.
namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }
}
