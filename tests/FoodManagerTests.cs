/*
 * Tests FoodManager against the food data file and PlayerPrefs, and the shop's sorting through
 * UIManager. The constructor gives each test an empty prefs file and loads the shared FoodData
 * singleton only while its map is empty, so the data is read once per run.
 */
using System.Collections.Generic;
using System.Linq;
using AnimalLogic;
using FoodLogic;
using UILogic;
using UnityEngine;
using Xunit;

public class FoodManagerTests
{
    public FoodManagerTests()
    {
        Game.FreshPrefs();
        if (FoodData.Instance.dataMap.Count == 0)
        {
            FoodData.Instance.Init(Resources.Load<TextAsset>("Data/FoodData").text);
        }
    }

    [Fact]
    public void InitTakesDataAndSavedFoodsOnceAndUnlockFoodLastsToTheNextRun()
    {
        FoodManager foods = new FoodManager();
        foods.Init();
        Assert.Equal(new[] { 1, 2 }, foods.GetUnlockFoodList());

        // A saved list is merged with the data's unlocked foods: {1, 2} with saved {2, 4} gives 1,
        // 2, 4, with the duplicate 2 kept once.
        PlayerPrefs.SetString("unlockFoodList", "{\"list\":[2,4]}");
        foods = new FoodManager();
        foods.Init();
        Assert.Equal(new[] { 1, 2, 4 }, foods.GetUnlockFoodList());
        // UnlockFood saves, so a new FoodManager on the same file sees food 5.
        foods.UnlockFood(new List<int> { 4, 5 });

        FoodManager nextRun = new FoodManager();
        nextRun.Init();
        Assert.Equal(new[] { 1, 2, 4, 5 }, nextRun.GetUnlockFoodList());
        Assert.False(nextRun.IsFoodUnlock(3));
    }

    [Fact]
    public void ProduceRandomFoodGivesUnlockedFoodsNotExcluded()
    {
        FoodManager foods = new FoodManager();
        foods.Init();
        IEnumerable<int> Produce(List<int> excluded) => Enumerable.Range(0, 60).Select(i => foods.ProduceRandomFood(excluded).foodId).Distinct().OrderBy(id => id);
        Assert.Equal(new[] { 2 }, Produce(new List<int> { 1, 3 }));
        Assert.Equal(new[] { 1, 2 }, Produce(null));
        // With every unlocked food excluded, all 60 draws give food 1.
        Assert.Equal(new[] { 1 }, Produce(new List<int> { 1, 2 }));
    }

    [Fact]
    public void FoodsAreGivenAsAskedAndTakenBackForReuse()
    {
        FoodManager foods = new FoodManager();
        FoodBase cake = foods.ProduceFood(3);
        Assert.Equal(3, cake.foodId);
        Assert.Equal(4, foods.ProduceFoodFromList(new List<int> { 4 }).foodId);
        Assert.NotSame(cake, foods.ProduceFood(3));
        // Until CollectAllFood, a second request for 3 gets a new object; after it, the first cake
        // is handed back.
        foods.CollectAllFood();
        Assert.Same(cake, foods.ProduceFood(3));
        Assert.Equal(4, foods.ProduceFood(4).foodId);
    }

    [Fact]
    public void ShopSortsALongListLockedByPriceThenUnlocked()
    {
        for (int id = 1; id <= 20; id++)
        {
            // Odd ids get unlock 0 and even ids unlock 1, priced 100 * (id mod 3): id 5 has unlock
            // 0 and value 200.
            AnimalData.Instance.dataMap[id] = new AnimalData { id = id, unlock = 1 - id % 2, value = 100 * (id % 3), shopIcon = "Shop/cat" };
        }
        Transform canvas = new GameObject("Canvas").transform;
        UIManager.Instance.Init(canvas);
        UIManager.Instance.SetShopPanelVisible(true);
        Transform content = canvas.Find("ShopPanel/animalView/Viewport/Content");
        // Children 1 to 20 are read, with child 0 left out; each row becomes L or U for its lock
        // icon plus its price text, for example L200.
        string[] rows = Enumerable.Range(1, 20).Select(i => content.GetChild(i)).Select(row => (row.Find("lock").gameObject.activeSelf ? "L" : "U") + row.Find("price").GetComponent<UnityEngine.UI.Text>().text).ToArray();
        Assert.Equal(rows.Take(10).OrderBy(row => int.Parse(row.Substring(1))), rows.Take(10));
        Assert.All(rows.Take(10), row => Assert.StartsWith("L", row));
        Assert.All(rows.Skip(10), row => Assert.StartsWith("U", row));
    }
}
