/*
 * Builds the shop panel lazily on its first SetVisible call: Init looks up the food and animal
 * tabs, wires the tab and return buttons, and turns every FoodData and AnimalData entry into a
 * ShopItem with its price, icon and unlock flag. SetItemList sorts each list and binds every item
 * to a row cloned from that tab's template, reusing rows already made. The two tabs switch by
 * toggling their views in turn, and the coin count is rewritten from GameManager each time the
 * panel is shown.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using FoodLogic;
using AnimalLogic;
using CommonCode;
using Utils;

namespace UILogic
{
    public partial class ShopPanelView: MonoBehaviour
    {
        GameObject animalView;
        GameObject foodView;
        Button foodBtn;
        Button animalBtn;
        List<ShopItem> foodList = new List<ShopItem>();
        List<Transform> foodUIList = new List<Transform>();//obj list

        List<ShopItem> animalList = new List<ShopItem>();
        List<Transform> animalUIList = new List<Transform>();//obj list
        /// <summary>
        /// Set on the first Init so buttons get one listener each and the lists are built only
        /// once.
        /// </summary>
        bool isInit = false;
        public ShopPanelView()
        {
        }

        private void Init()
        {
            if(isInit)
            {
                return;
            }
            isInit = true;
            animalView = transform.Find("animalView").gameObject;
            foodView = transform.Find("foodView").gameObject;
            foodBtn = transform.Find("foodBtnTab").GetComponent<Button>();
            animalBtn = transform.Find("animalBtnTab").GetComponent<Button>();
            foodBtn.onClick.AddListener(OnFoodBtn);
            animalBtn.onClick.AddListener(OnAnimalBtn);
            transform.Find("returnBtn").GetComponent<Button>().onClick.AddListener(OnReturnBtn);
            InitSetFoodList();
            InitSetAnimalList();
        }

        void InitSetFoodList()
        {
            // Food unlocks come from FoodManager's list, while animals use their own unlock field.
            List<int> unlockList = FoodLogic.FoodManager.Instance.GetUnlockFoodList();
            foreach (var item in FoodData.Instance.dataMap.Values)
            {   
                ShopItem shopItem = new ShopItem();
                shopItem.itemId = item.id;
                shopItem.itemType = ShopItemType.ItemType_Food;
                shopItem.price = item.value;
                shopItem.img =  AtlasManager.LoadSprite(item.shopIcon);
                shopItem.isUnlock = unlockList.Contains(item.id);
                foodList.Add(shopItem);
            }
            SetItemList(foodList, foodUIList, "foodView/Viewport/Content/template");
        }

        void InitSetAnimalList()
        {
            foreach (var item in AnimalData.Instance.dataMap.Values)
            {
                ShopItem shopItem = new ShopItem();
                shopItem.itemId = item.id;
                shopItem.itemType = ShopItemType.ItemType_Animal;
                shopItem.price = item.value;
                shopItem.img =  AtlasManager.LoadSprite(item.shopIcon);
                shopItem.isUnlock = item.unlock != 0;
                animalList.Add(shopItem);
            }
            SetItemList(animalList, animalUIList, "animalView/Viewport/Content/template");
        }

        void SetItemList(List<ShopItem> itemList, List<Transform> itemUIList, string templatePath)
        {
            //排序list
            itemList.Sort(Compare);
            Transform template = transform.Find(templatePath);
            for (int i = 0; i < itemList.Count; i++)
            {
                // Rows are matched to items by index: a row that already exists is rebound, and
                // only missing rows are cloned.
                if(itemUIList.Count <= i)
                {
                    Transform itemUI = Instantiate(template);
                    itemUI.SetParent(template.parent);
                    // Copies the template's local scale, which SetParent may change while keeping
                    // the world transform.
                    itemUI.localScale = template.localScale;
                    itemList[i].SetItem(itemUI);
                    // Only newly cloned rows get SetItemVisible(true); reused rows keep their
                    // current state.
                    itemList[i].SetItemVisible(true);
                    itemUIList.Add(itemUI);
                }
                else
                {
                    itemList[i].SetItem(itemUIList[i]);
                }
            }
        }

        /// <summary>
        /// Unlocked items sort after locked ones; locked items sort by ascending price. Equal
        /// prices and two unlocked items compare equal.
        /// </summary>
        int Compare(ShopItem a, ShopItem b)
        {
            // Example: locked items priced 50 and 20 compare as 50 > 20, so the 20 item is listed
            // first, and any unlocked item goes below both.
            if( a.isUnlock && !b.isUnlock)return 1;
            if( !a.isUnlock && !b.isUnlock)
            {
                return a.price.CompareTo(b.price);
            }
            return a.isUnlock ? 0 : -1;
        }
        void RefreshFood(int index,FoodData data)
        {
           List<int> unlockList = FoodLogic.FoodManager.Instance.GetUnlockFoodList();
        }
        private void OnAnimalBtn()
        {
            // Each tab shows its own view and hides the other, so only one list is active after a
            // click.
            animalView.SetActive(true);
            foodView.SetActive(false);
            Utils.SoundManager.Instance.PlaySound("button");
        }

        private void OnFoodBtn()
        {
            animalView.SetActive(false);
            foodView.SetActive(true);
            Utils.SoundManager.Instance.PlaySound("button");

        }
        private void OnReturnBtn()
        {
           SetVisible(false);
           Utils.SoundManager.Instance.PlaySound("button");
        }
        public void SetVisible(bool isShow)
        {
            // Init runs after activation and does nothing after the first call, so reopening
            // refreshes only the coin count.
            this.gameObject.SetActive(isShow);
            Init();
            SetCoins();
        }
        public void SetCoins()
        {
            transform.Find("money/coinsNum").GetComponent<Text>().text =  GameLogic.GameManager.Instance.TotalCoins.ToString();
        }
    }
}
