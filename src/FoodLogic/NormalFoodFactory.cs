using System.Collections.Generic;

namespace FoodLogic
{
    public class NormalFoodFactory
    {
        private List<FoodBase> producedList = new List<FoodBase>();

        private List<FoodBase> collectedList = new List<FoodBase>();

        // Reuses a collected food of that id when there is one.
        public FoodBase ProduceFood(int foodId)
        {
            FoodBase food = collectedList.Find(f => f.foodId == foodId);
            if (food != null)
            {
                collectedList.Remove(food);
            }
            else
            {
                food = new FoodBase(foodId);
            }

            producedList.Add(food);
            return food;
        }

        // Takes back every food produced so far.
        public void CollectFood()
        {
            collectedList.AddRange(producedList);
            producedList.Clear();
        }
    }
}
