/*
 * Builds the shop list with one "Shop Item" copy per entry, showing its code, quantity and price
 * and icons named after what it gives and what it costs.
 */
using UnityEngine;

public class KZShopGrid : KZGrid {

    /// <summary>
    /// Seven entries: five cost CASH and give GEM, two cost GEM and give COIN. Price and quan are
    /// display strings shown as written. As a public field Unity serializes it, so values saved in
    /// a scene or prefab replace these.
    /// </summary>
    public ShopItem[] images = new ShopItem[] {
        new ShopItem { code = "com.allerio.bkzero.1", price = "0.99", sellType = enumKZSellType.CASH, provideType = enumKZSellType.GEM, quan = "10" },
        new ShopItem { code = "com.allerio.bkzero.3", price = "2.99", sellType = enumKZSellType.CASH, provideType = enumKZSellType.GEM, quan = "30" },
        new ShopItem { code = "com.allerio.bkzero.10", price = "9.99", sellType = enumKZSellType.CASH, provideType = enumKZSellType.GEM, quan = "100" },
        new ShopItem { code = "com.allerio.bkzero.50", price = "49.99", sellType = enumKZSellType.CASH, provideType = enumKZSellType.GEM, quan = "500" },
        new ShopItem { code = "com.allerio.bkzero.100", price = "99.99", sellType = enumKZSellType.CASH, provideType = enumKZSellType.GEM, quan = "1000" },
        new ShopItem { code = "COIN1", price = "10", sellType = enumKZSellType.GEM, provideType = enumKZSellType.COIN, quan = "1000" },
        new ShopItem { code = "COIN2", price = "50", sellType = enumKZSellType.GEM, provideType = enumKZSellType.COIN, quan = "6000" },
    };

    Transform item;

    public void InitItem()
    {
        OnDisable();

        item = ZGDataContainer.GetPrefab("Shop Item");

        for (int i = 0; i < images.Length; i++)
        {
            Transform tempItem = KZUTIL.Instantiate(item, this.transform);
            tempItem.name = images[i].code;

            GetChildObj(tempItem, "Code").GetComponent<UILabel>().text = images[i].code;
            // The icon shows what the entry gives, so the "COIN2" row shows the COIN sprite.
            GetChildObj(tempItem, "Sprite").GetComponent<UISprite>().spriteName = images[i].provideType.ToString();
            GetChildObj(tempItem, "Quan").GetComponent<UILabel>().text = images[i].quan;
            GetChildObj(tempItem, "SellType").GetComponent<UISprite>().spriteName = images[i].sellType.ToString();
            GetChildObj(tempItem, "Price").GetComponent<UILabel>().text = images[i].price;
        }

        StartCoroutine(RePosition());
    }
}
