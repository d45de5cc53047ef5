// Stand-in for Unity's SerializeField: a private field that JsonUtility and Instantiate still carry.
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }
}
