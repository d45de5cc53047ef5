// Stand-in for Unity's Coroutine handle.
namespace UnityEngine
{
    public class Coroutine
    {
    }
}
