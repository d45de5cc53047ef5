namespace UILogic
{
    // The values of ShopItem.itemType.
    public static class ShopItemType
    {
        public const int ItemType_Food = 1;
        public const int ItemType_Animal = 2;
    }
}
