/*
 * Builds the cartoon list grid. InitCartoonItem clears old rows and instantiates one "Cartoon
 * Item" prefab per non-null entry. It hands each row's mapped widgets to KZCartoonList for filling
 * and lays the grid out a frame later. KZCartoonList also uses MappingUI to read back a clicked
 * row.
 */
using UnityEngine;
using System.Collections;

public class KZCartoonGrid : MonoBehaviour {

    public UIScrollView scrollView;

    Transform item;
    
    // Use this for initialization
    void Start () {
	
    }
    
    void OnDisable()
    {
        // Destroying the children whenever the grid is disabled means the grid holds no rows while
        // the list is hidden.
        foreach (Transform child in transform)
        {
            Destroy(child.gameObject);
        }
    }
    
    public void InitCartoonItem(KZCartoonData[] _cartoonList)
    {
        // Called directly to clear existing rows before new ones are added.
        OnDisable();
        
        item = ZGDataContainer.GetPrefab("Cartoon Item");
        
        for(int i = 0; i < _cartoonList.Length; i++)
        {
            if (_cartoonList[i] != null)
            {
                Transform tempItem = KZUTIL.Instantiate(item, this.transform);
                
                KZCartoonList._instance.cartoonUISetting(MappingUI(tempItem), _cartoonList[i]);
            }
        }
        
        StartCoroutine(RePosition());
    }
    
    IEnumerator RePosition()
    {
        // Unity destroys objects at the end of the frame, so waiting one frame keeps the removed
        // rows out of the Reposition layout.
        yield return null;
        
        GetComponent<UIGrid>().Reposition();
    }
    
    public CartoonUISet MappingUI(Transform obj)
    {
        CartoonUISet ui = new CartoonUISet();
        ui.Code = GetChildObj(obj, "Code").GetComponent<UILabel>();
        ui.Bg = GetChildObj(obj, "Bg").GetComponent<UISprite>();
        ui.Lock = GetChildObj(obj, "Lock").GetComponent<UISprite>();
        ui.Desc = GetChildObj(obj, "Desc").GetComponent<UILabel>();
        ui.Line = GetChildObj(obj, "Line").GetComponent<UISprite>();
        ui.ButtonLabel = GetChildObj(obj, "Button Label").GetComponent<UILabel>();
        ui.Button = GetChildObj(obj, "Button").GetComponent<UISprite>();
        
        return ui;
    }
    
    Transform GetChildObj(Transform source, string strName)
    {
        // With default arguments GetComponentsInChildren includes the source itself and skips
        // inactive children. The first name match wins and null comes back when nothing matches,
        // so MappingUI needs every named child present and active.
        Transform [] children = source.GetComponentsInChildren<Transform>();
        Transform item = null;
        
        foreach(Transform child in children)
        {
            if(child.name == strName)
            {
                item = child;
                break;
            }        
        }
        return item;
    }
}

[System.Serializable]
public class CartoonUISet
{
    public UILabel Code;
    public UISprite Bg;
    public UISprite Lock;
    public UILabel Desc;
    public UISprite Line;
    public UILabel ButtonLabel;
    public UISprite Button;
}
