// Stand-in for Unity's WaitForSeconds: a coroutine that yields it resumes once that much frame time has passed.
namespace UnityEngine
{
    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }
}
