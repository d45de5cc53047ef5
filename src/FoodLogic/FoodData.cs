using System;
using System.Collections.Generic;
using UnityEngine;

namespace FoodLogic
{
    // A row of the food table; FoodData.Instance holds the whole table by id.
    [Serializable]
    public class FoodData
    {
        private static FoodData _instance;

        public int id;

        // Nonzero when the food is unlocked from the start.
        public int unlock;

        // The price in the shop.
        public int value;

        public string shopIcon;

        [NonSerialized]
        public Dictionary<int, FoodData> dataMap = new Dictionary<int, FoodData>();

        public static FoodData Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new FoodData();
                }

                return _instance;
            }
        }

        public void Init(string json)
        {
            foreach (var data in JsonUtility.FromJson<JsonSerialization<FoodData>>(json).ToList())
            {
                dataMap[data.id] = data;
            }
        }
    }
}
