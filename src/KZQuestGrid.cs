/*
 * Rebuilds the quest list with one "Quest Item" copy per non-null quest, named by its Type, and
 * has KZQuest fill the nine widgets MappingUI finds in it; the grid is laid out a frame later.
 */
using UnityEngine;

public class KZQuestGrid : KZGrid {

    Transform item;

    public void InitQuestItem(KZSvQuest[] list)
    {
        OnDisable();

        item = ZGDataContainer.GetPrefab("Quest Item");

        for (int i = 0; i < list.Length; i++)
        {
            if (list[i] != null)
            {
                Transform tempItem = KZUTIL.Instantiate(item, this.transform);
                // For lists rolled by KZPlayerData.NewQuest the types within a list differ, so
                // these names are unique.
                tempItem.name = list[i].Type;

                KZQuest._instance.questUISetting(MappingUI(tempItem), list[i]);
            }
        }

        StartCoroutine(RePosition());
    }

    public QuestUISet MappingUI(Transform obj)
    {
        QuestUISet ui = new QuestUISet();
        // Each lookup throws when the row has no child of that name.
        ui.QuestType = GetChildObj(obj, "QuestType").GetComponent<UILabel>();
        ui.QuestDesc = GetChildObj(obj, "QuestDesc").GetComponent<UILabel>();
        ui.Button = GetChildObj(obj, "Button").GetComponent<UISprite>();
        ui.ButtonLabel = GetChildObj(obj, "ButtonLabel").GetComponent<UILabel>();
        ui.Check = GetChildObj(obj, "Check").GetComponent<UISprite>();
        ui.Reword = GetChildObj(obj, "Reword").GetComponent<UISprite>();
        ui.Quan = GetChildObj(obj, "Quan").GetComponent<UILabel>();
        ui.ProgressBar = GetChildObj(obj, "ProgressBar").GetComponent<UISprite>();
        ui.ProgressLabel = GetChildObj(obj, "ProgressLabel").GetComponent<UILabel>();

        return ui;
    }
}
