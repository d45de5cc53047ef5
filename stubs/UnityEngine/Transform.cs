// Stand-in for Unity's Transform: the hierarchy and the local scale.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localScale = new Vector3(1f, 1f, 1f);

        public Transform parent { get; private set; }

        public int childCount
        {
            get { return children.Count; }
        }

        public Transform GetChild(int index)
        {
            // An index out of range throws ArgumentOutOfRangeException here, where Unity throws a
            // UnityException.
            return children[index];
        }

        /// <summary>
        /// Follows a '/' path of child names; inactive children are found too.
        /// </summary>
        public Transform Find(string path)
        {
            Transform found = this;
            foreach (string part in path.Split('/'))
            {
                found = found.children.Find(c => c.gameObject.name == part);
                if (found == null)
                {
                    return null;
                }
            }
            return found;
        }

        public void SetParent(Transform newParent)
        {
            Host.Change(gameObject, () => Attach(newParent));
        }

        internal void Attach(Transform newParent)
        {
            if (parent != null)
            {
                parent.children.Remove(this);
            }
            Host.roots.Remove(gameObject);
            parent = newParent;
            if (parent != null)
            {
                parent.children.Add(this);
            }
            else if (gameObject.inScene)
            {
                Host.roots.Add(gameObject);
            }
        }
    }
}
