using System;
using System.Collections.Generic;
using FoodLogic;
using UnityEngine;

namespace AnimalLogic
{
    // A row of the animal table, shaped as FoodData; AnimalData.Instance holds the whole table by id.
    [Serializable]
    public class AnimalData
    {
        private static AnimalData _instance;

        public int id;

        // Nonzero when the animal is unlocked from the start.
        public int unlock;

        // The price in the shop.
        public int value;

        public string shopIcon;

        [NonSerialized]
        public Dictionary<int, AnimalData> dataMap = new Dictionary<int, AnimalData>();

        public static AnimalData Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new AnimalData();
                }

                return _instance;
            }
        }

        public void Init(string json)
        {
            foreach (var data in JsonUtility.FromJson<JsonSerialization<AnimalData>>(json).ToList())
            {
                dataMap[data.id] = data;
            }
        }
    }
}
