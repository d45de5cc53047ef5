using System;
using System.Collections.Generic;
using UnityEngine;

namespace FoodLogic
{
    // JsonUtility takes no bare list, so a list is saved and read inside this wrapper.
    [Serializable]
    public class JsonSerialization<T>
    {
        [SerializeField]
        private List<T> list;

        public JsonSerialization(List<T> list)
        {
            this.list = list;
        }

        public List<T> ToList()
        {
            return list;
        }
    }
}
