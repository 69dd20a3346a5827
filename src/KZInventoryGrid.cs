/*
 * Rebuilds the inventory list with one "Inventory Item" copy per item that has a code, named by
 * that code; the lobby inventory fills each row, and the grid is laid out a frame later. MappingUI
 * gathers a row's widgets into an ItemUISet by exact child name.
 */
using UnityEngine;

public class KZInventoryGrid : KZGrid {

    Transform item;

    public void InitItem(KZSvCharacter character, KZSvItem[] items, string equippedCode)
    {
        OnDisable();

        item = ZGDataContainer.GetPrefab("Inventory Item");

        for (int i = 0; i < items.Length; i++)
        {
            if (items[i] != null && !string.IsNullOrEmpty(items[i].Code))
            {
                Transform tempItem = KZUTIL.Instantiate(item, this.transform);
                tempItem.name = items[i].Code;

                KZLobby.instance._inventory.inventoryUIUpdate(tempItem, items[i]);
            }
        }

        StartCoroutine(RePosition());
    }

    public ItemUISet MappingUI(Transform obj)
    {
        ItemUISet ui = new ItemUISet();
        // Each lookup throws NullReferenceException when the row has no child of that name.
        ui.Code = GetChildObj(obj, "Code").GetComponent<UILabel>();
        ui.Sprite = GetChildObj(obj, "Sprite").GetComponent<UISprite>();
        // GradeStar has five slots, so GradeStar1 to GradeStar5 must all exist under the row.
        for (int i = 0; i < ui.GradeStar.Length; i++)
        {
            ui.GradeStar[i] = GetChildObj(obj, "GradeStar" + (i + 1)).GetComponent<UISprite>();
        }
        ui.Name = GetChildObj(obj, "Name").GetComponent<UILabel>();
        ui.StatValue = GetChildObj(obj, "StatValue").GetComponent<UILabel>();
        ui.Lock_BG = GetChildObj(obj, "Lock_BG").GetComponent<UISprite>();
        ui.Lock_RequireStar = GetChildObj(obj, "Lock_RequireStar").GetComponent<UILabel>();
        ui.Skill1 = GetChildObj(obj, "Skill1").GetComponent<UILabel>();
        ui.Skill1Value = GetChildObj(obj, "Skill1Value").GetComponent<UILabel>();
        ui.Skill2 = GetChildObj(obj, "Skill2").GetComponent<UILabel>();
        ui.Skill2Value = GetChildObj(obj, "Skill2Value").GetComponent<UILabel>();
        ui.TutorialBG = GetChildObj(obj, "TutorialBG").GetComponent<UISprite>();
        ui.Button1 = GetChildObj(obj, "Button1").GetComponent<UISprite>();
        ui.ChangLabel = GetChildObj(obj, "ChangLabel").GetComponent<UILabel>();
        ui.Price = GetChildObj(obj, "Price").GetComponent<UILabel>();
        ui.SellType = GetChildObj(obj, "SellType").GetComponent<UISprite>();
        ui.ButtonStep = GetChildObj(obj, "ButtonStep").GetComponent<UILabel>();

        return ui;
    }
}
