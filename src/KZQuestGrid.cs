using UnityEngine;
using System.Collections;

public class KZQuestGrid : MonoBehaviour {

    Transform item;

    void OnDisable()
    {
        foreach (Transform child in transform)
        {
            Destroy(child.gameObject);
        }
    }

    public void InitQuestItem(KZSvQuest[] list)
    {
        OnDisable();

        item = ZGDataContainer.GetPrefab("Quest Item");

        for (int i = 0; i < list.Length; i++)
        {
            if (list[i] != null)
            {
                Transform tempItem = KZUTIL.Instantiate(item, this.transform);
                tempItem.name = list[i].Type;

                KZQuest._instance.questUISetting(MappingUI(tempItem), list[i]);
            }
        }

        StartCoroutine(RePosition());
    }

    IEnumerator RePosition()
    {
        yield return null;

        GetComponent<UIGrid>().Reposition();
    }

    public QuestUISet MappingUI(Transform obj)
    {
        QuestUISet ui = new QuestUISet();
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

    Transform GetChildObj(Transform source, string strName)
    {
        foreach (Transform child in source.GetComponentsInChildren<Transform>(true))
        {
            if (child.name == strName)
                return child;
        }
        return null;
    }
}
