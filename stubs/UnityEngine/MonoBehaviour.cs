// Stand-in for Unity's MonoBehaviour: Awake, OnEnable, OnDisable and Update are called by name (see Host).
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Component
    {
        public bool enabled = true;
        internal bool awoken;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Host.StartCoroutine(routine);
            return new Coroutine();
        }
    }
}
