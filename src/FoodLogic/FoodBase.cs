/*
 * Holds only a food id; NormalFoodFactory hands these out and reuses them.
 */
namespace FoodLogic
{
    // A produced food.
    public class FoodBase
    {
        public int foodId;

        public FoodBase(int foodId)
        {
            this.foodId = foodId;
        }
    }
}
