// Stand-in for Unity's UnityEngine.Object: a name, Instantiate and DontDestroyOnLoad.
namespace UnityEngine
{
    public class Object
    {
        public string name;

        public static T Instantiate<T>(T original) where T : Object
        {
            return Instantiate(original, null);
        }

        /// <summary>
        /// Clones the whole hierarchy with fresh components; the clone is named as in Unity.
        /// </summary>
        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(object)original).gameObject;
            GameObject copy = Host.Clone(source, parent);
            if (original is GameObject)
            {
                return copy as T;
            }
            return copy.GetComponent(original.GetType()) as T;
        }

        public static void DontDestroyOnLoad(Object target)
        {
        }
    }
}
