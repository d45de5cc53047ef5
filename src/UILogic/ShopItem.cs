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
       /// Shows or hides this entry by toggling its GameObject; the item data fields stay
       /// unchanged.
       /// </summary>
       public void SetItemVisible(bool isShow)
        {
            go.SetActive(isShow);
        }
    }



}
