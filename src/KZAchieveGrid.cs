/*
 * Rebuilds the achievement list: old rows are destroyed, one "Achieve Item" copy is added per
 * entry with data, named by its CODE, and the lobby's achievement UI fills the widgets MappingUI
 * finds in it; the grid is laid out a frame later.
 */
using UnityEngine;

public class KZAchieveGrid : KZGrid {

    Transform item;

    public void InitItem(KZSvCharacter character, KZSvAchievement[] list)
    {
        OnDisable();

        item = ZGDataContainer.GetPrefab("Achieve Item");

        for (int i = 0; i < list.Length; i++)
        {
            // Null entries and entries without a data row are skipped, so the list may show fewer
            // rows than it was given.
            if (list[i] != null && list[i].data != null)
            {
                Transform tempItem = KZUTIL.Instantiate(item, this.transform);
                tempItem.name = list[i].data.CODE;

                KZLobby.instance._achiveUI.achieveUISetting(MappingUI(tempItem), list[i]);
            }
        }

        StartCoroutine(RePosition());
    }

    public AchieveUISet MappingUI(Transform obj)
    {
        AchieveUISet ui = new AchieveUISet();
        // A child missing from the prefab makes GetChildObj return null, and the GetComponent call
        // then throws.
        ui.Code = GetChildObj(obj, "Code").GetComponent<UILabel>();
        for (int i = 0; i < ui.Achieve.Length; i++)
        {
            ui.Achieve[i] = GetChildObj(obj, "Achieve" + (i + 1)).GetComponent<UISprite>();
        }
        ui.RewordType = GetChildObj(obj, "RewordType").GetComponent<UISprite>();
        ui.RewordButton = GetChildObj(obj, "RewordButton").GetComponent<UISprite>();
        ui.Desc = GetChildObj(obj, "Desc").GetComponent<UILabel>();
        ui.Count = GetChildObj(obj, "Count").GetComponent<UILabel>();
        ui.RewordLabel = GetChildObj(obj, "RewordLabel").GetComponent<UILabel>();
        ui.Reword = GetChildObj(obj, "Reword").GetComponent<UILabel>();

        return ui;
    }
}
