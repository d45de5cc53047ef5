/*
 * Keeps the list of unlocked food ids and hands food creation to one NormalFoodFactory through the
 * lazily created Instance. Init builds the list from food data entries with a nonzero unlock field
 * plus ids saved in PlayerPrefs under "unlockFoodList". Init must run before ProduceRandomFood or
 * IsFoodUnlock can see any unlocked food. UnlockFood merges new ids and saves the whole list
 * again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace FoodLogic
{
    public class FoodManager
    {
        private static FoodManager _instance;
        private NormalFoodFactory normalFoodFactory = new NormalFoodFactory();
        /// <summary>
        /// This is the pool that ProduceRandomFood draws from, and entries keep the order they were
        /// added in.
        /// </summary>
        private List<int> unlockFoodList = new List<int>(); // 已解锁的食物列表
        public static FoodManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new FoodManager();
                }

                return _instance;
            }
        }
        public void Init()
        {
            foreach (var cur in FoodData.Instance.dataMap.Values)
            {
                if (cur.unlock != 0)
                {
                    unlockFoodList.Add(cur.id);
                }
            }

            // The "{}" default gives JsonUtility an empty object to parse on a first run, when the
            // key has never been written.
            var unlockFoodStr = PlayerPrefs.GetString("unlockFoodList", "{}");
            var foodDataList = JsonUtility.FromJson<JsonSerialization<int>>(unlockFoodStr).ToList();
            foreach (var foodId in foodDataList)
            {
                if (!unlockFoodList.Contains(foodId))
                {
                    unlockFoodList.Add(foodId);
                }
            }
        }
        
        //生产随机食物
        public FoodBase ProduceRandomFood(List<int> excludeFoodIdList)
        {
            List<int> randomList = new List<int>();
            foreach (var unlockFoodId in unlockFoodList)
            {
                if (excludeFoodIdList != null && excludeFoodIdList.Contains(unlockFoodId))
                {
                    continue;
                }

                randomList.Add(unlockFoodId);
            }

            // This falls back to id 1 when nothing is unlocked or every unlocked id is excluded.
            // For example, with unlocked {1,2} and excluded {1,2}, the result is still id 1.
            int foodId = 1;
            if (randomList.Count > 0)
            {
                // The int overload of Random.Range leaves out its upper bound, so the index runs
                // from 0 to Count-1.
                foodId = randomList[UnityEngine.Random.Range(0, randomList.Count)];
            }
                
            return normalFoodFactory.ProduceFood(foodId);
        }

        public FoodBase ProduceFood(int foodId)
        {
            return normalFoodFactory.ProduceFood(foodId);
        }

        public FoodBase ProduceFoodFromList(List<int> includeFoodIdList)
        {
            var index = UnityEngine.Random.Range(0, includeFoodIdList.Count);
            return ProduceFood(includeFoodIdList[index]);
        }

        public void CollectAllFood()
        {
            normalFoodFactory.CollectFood();
        }

        public bool IsFoodUnlock(int foodId)
        {
            return unlockFoodList.Contains(foodId);
        }

        public List<int> GetUnlockFoodList()
        {
            // This is the live list and not a copy, so changes made through it reach PlayerPrefs
            // only when UnlockFood next saves.
            return unlockFoodList;
        }

        public void UnlockFood(List<int> list)
        {
            foreach (var foodId in list)
            {
                if (!unlockFoodList.Contains(foodId))
                {
                    unlockFoodList.Add(foodId);
                }
            }

            // The full list is written each time, including ids that came from food data.
            var str = JsonUtility.ToJson(new JsonSerialization<int>(unlockFoodList));
            PlayerPrefs.SetString("unlockFoodList", str);
        }
    }
}
