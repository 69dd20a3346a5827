/*
 * Builds the dark shop list with one "DarkShop Item" copy per entry, showing item, count, price,
 * currency and how many pieces the player owns.
 */
using UnityEngine;

public class KZDarkShopGrid : KZGrid {

    /// <summary>
    /// Loaded from ZGDataContainer only while null, so all instances share it and later rebuilds
    /// reuse the same entries.
    /// </summary>
    public static KZSvDarkShopData[] _darkShopList;

    Transform item;

    public void InitItem()
    {
        OnDisable();

        if (_darkShopList == null)
            _darkShopList = ZGDataContainer.GetDarkShopData();

        item = ZGDataContainer.GetPrefab("DarkShop Item");

        for (int i = 0; i < _darkShopList.Length; i++)
        {
            KZSvDarkShopData data = _darkShopList[i];
            Transform tempItem = KZUTIL.Instantiate(item, this.transform);
            tempItem.name = data.item;

            GetChildObj(tempItem, "Code").GetComponent<UILabel>().text = data.item;
            GetChildObj(tempItem, "Sprite").GetComponent<UISprite>().spriteName = data.item;
            GetChildObj(tempItem, "Quan").GetComponent<UILabel>().text = data.cnt.ToString();
            GetChildObj(tempItem, "Price").GetComponent<UILabel>().text = data.total_value.ToString();
            GetChildObj(tempItem, "SellType").GetComponent<UISprite>().spriteName = data.money_type;
            GetChildObj(tempItem, "Own Quan").GetComponent<UILabel>().text = KZLobby.instance.GetPieceQuan(data.item).ToString();

            // A bought entry hides both buy buttons, the shadow, price and currency icon; an
            // unbought one gets the coin or gem button by money_type, and any other type gets
            // neither.
            GetChildObj(tempItem, "ButtonCoin").gameObject.SetActive(!data.isBuy && data.money_type == "COIN");
            GetChildObj(tempItem, "ButtonGem").gameObject.SetActive(!data.isBuy && data.money_type == "GEM");
            GetChildObj(tempItem, "Button_Shadow").gameObject.SetActive(!data.isBuy);
            GetChildObj(tempItem, "Price").gameObject.SetActive(!data.isBuy);
            GetChildObj(tempItem, "SellType").gameObject.SetActive(!data.isBuy);
        }

        StartCoroutine(RePosition());
    }
}
