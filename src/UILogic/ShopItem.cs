namespace UILogic
{
    using UnityEngine;
    using UnityEngine.Events;
    using UnityEngine.UI;

    class ShopItem
    {
        public int itemType;
        public int itemId;
        public bool isUnlock;
        public int price;
        public Sprite img;


        //Ui
        GameObject go;
        public ShopItem()
        {
        }

        /// <summary>
        /// Keeps the row and shows its icon, its price, and the lock mark while it is locked.
        /// </summary>
        public void SetItem(Transform item)
        {
            go = item.gameObject;
            item.Find("icon").GetComponent<Image>().sprite = img;
            item.Find("price").GetComponent<Text>().text = price.ToString();
            item.Find("lock").gameObject.SetActive(!isUnlock);
        }

       /// <summary>
       /// Shows or hides this entry by toggling its GameObject; the item data fields stay
       /// unchanged.
       /// </summary>
       public void SetItemVisible(bool isShow)
        {
            go.SetActive(isShow);
        }
    }



}
