/*
 * Shows the cartoon list and plays a chosen cartoon. Open_CartoonList loads the data, shows the
 * panel and has KZCartoonGrid build the rows, which calls cartoonUISetting once per row in order.
 * A row click reaches CartoonPlay, which reads the row's code, starts playback and closes the
 * popup. When playback ends, the lobby scene is reloaded and the list reopened.
 */
using System;
using UnityEngine;

public class KZCartoonList : MonoBehaviour {

    public Transform CartoonTrs;
    public Transform CartoonGridTrans;
    
    KZCartoonData[] _cartoonList;

    public UILabel Title;

    public static KZCartoonList _instance
    {
        get { return KZPopup.Instance.GetComponent<KZCartoonList>(); }
    }

    // Use this for initialization
    void Awake ()
    {
        CartoonTrs.gameObject.SetActive(false);
    }
    
    // Use this for initialization
    void Start () {
	
    }

    public void Open_CartoonList()
    {
        _cartoonList = null;
        // Reset so that the first row of a fresh build counts as starting a new group.
        cartoonType = string.Empty;
        
        _cartoonList = ZGDataContainer.GetCartoonData();

        Title.text = ZGLocalize.Text("ID_CARTOON");

        CartoonTrs.gameObject.SetActive(true);
        
        KZPause._instance.CallBackProcess(LOBBY_TYPE.CARTOON);

        CartoonGridTrans.GetComponent<KZCartoonGrid>().InitCartoonItem(_cartoonList);
    }

    /// <summary>
    /// Type of the previously filled row; it carries over between cartoonUISetting calls, so
    /// separators depend on row order.
    /// </summary>
    string cartoonType = string.Empty;
    public void cartoonUISetting(CartoonUISet cartoonUI, KZCartoonData data)
    {
        bool isOpened = KZCartoon.IsCheckedCartoon(data.Code);

        cartoonUI.Code.text = data.Code;

        if (isOpened)
        {
            cartoonUI.Bg.spriteName = "button_shadow";
            
            cartoonUI.Desc.text = ZGLocalize.Text(data.Text);

            cartoonUI.ButtonLabel.text = ZGLocalize.Text("ID_SHOW");

            cartoonUI.Lock.alpha = 0;
        }
        else
        {
            cartoonUI.Bg.spriteName = "button_shadow";

            // Locked rows hide their description and button; rows are newly instantiated on each
            // build, so opened rows need nothing restored.
            cartoonUI.Desc.alpha = 0;
            cartoonUI.Button.alpha = 0;
            cartoonUI.ButtonLabel.alpha = 0;
        }

        // The separator line is hidden on the first row and on any row whose type matches the
        // previous one, so it shows only where the type changes; types A, A, B show it on the
        // third row only.
        if (string.IsNullOrEmpty(cartoonType) || cartoonType == data.Type)
        {
            cartoonUI.Line.alpha = 0;
        }
        
        cartoonType = data.Type;
    }   

    public void CartoonPlay(Transform trs)
    {
        CartoonUISet cartoonUI = CartoonGridTrans.GetComponent<KZCartoonGrid>().MappingUI(trs);

        // The code is read back from the clicked row's label, which cartoonUISetting set from
        // data.Code.
        KZCartoon.CartoonPlay(cartoonUI.Code.text, OnCartoonEnd);

        CartoonTrs.gameObject.SetActive(false);

        KZPopup.Instance.Clk_CloseOption();
    }

    void OnCartoonEnd()
    {
        ZGSoundMgr.ChangeBGMSound("bgm_main");
        
        // Goes through _instance so the callback targets the component on the KZPopup object after
        // the scene load.
        KZLoading.LoadLevel("Lobby", _instance.OnLobbyLoaded, 1);
    }

    void OnLobbyLoaded()
    {
        Open_CartoonList();
    }

    public void Clk_Back()
    {
        CartoonTrs.gameObject.SetActive(false);

        ZGSoundMgr.PlaySound("Button_click");
    }
}
