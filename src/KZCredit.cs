/*
 * Opens and closes the credits panel. Show_Credit reports LOBBY_TYPE.CREDIT to KZPause, sets the
 * localized title, shows the panel and plays a click. Clk_Back hides the panel with the same
 * sound.
 */
using UnityEngine;

public class KZCredit : MonoBehaviour {

    public Transform CreditTrs;

    public UILabel Title;

    public static KZCredit _instance
    {
        get { return KZPopup.Instance.GetComponent<KZCredit>(); }
    }
    
    // Use this for initialization
    void Awake ()
    {
        CreditTrs.gameObject.SetActive(false);      
    }
    
    // Use this for initialization
    void Start () {
	
    }

    public void Show_Credit()
    {
        KZPause._instance.CallBackProcess(LOBBY_TYPE.CREDIT);
        
        Title.text = ZGLocalize.Text("ID_CREDIT");
        
        CreditTrs.gameObject.SetActive(true);
        
        ZGSoundMgr.PlaySound("Button_click");
    }

    public void Clk_Back()
    {
        CreditTrs.gameObject.SetActive(false);
        
        ZGSoundMgr.PlaySound("Button_click");
    }
}
