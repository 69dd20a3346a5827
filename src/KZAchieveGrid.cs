using UnityEngine;
using System.Collections;

public class KZAchieveGrid : MonoBehaviour {

    Transform item;

    void OnDisable()
    {
        foreach (Transform child in transform)
        {
            Destroy(child.gameObject);
        }
    }

    public void InitItem(KZSvCharacter character, KZSvAchievement[] list)
    {
        OnDisable();

        item = ZGDataContainer.GetPrefab("Achieve Item");

        for (int i = 0; i < list.Length; i++)
        {
            if (list[i] != null && list[i].data != null)
            {
                Transform tempItem = KZUTIL.Instantiate(item, this.transform);
                tempItem.name = list[i].data.CODE;

                KZLobby.instance._achiveUI.achieveUISetting(MappingUI(tempItem), list[i]);
            }
        }

        StartCoroutine(RePosition());
    }

    IEnumerator RePosition()
    {
        yield return null;

        GetComponent<UIGrid>().Reposition();
    }

    public AchieveUISet MappingUI(Transform obj)
    {
        AchieveUISet ui = new AchieveUISet();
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
