/*
 * Shows a yes/no confirmation panel whose question depends on the pop-up type. The action for Yes
 * is held in the static Callback, which the caller sets. Clk_Yes runs it, hides the panel and
 * clears KZPause.CallbackPopUp. Clk_No only hides the panel.
 */
using UnityEngine;

public class KZConfirm : MonoBehaviour
{
    //Confirm
    public Transform ConfirmTrs;

    public UILabel Desc;
    public UILabel NoButtonLabel;
    public UILabel YesButtonLabel;

    public delegate void delegateVoidVoid();
    /// <summary>
    /// Static, so a value stays set between pop-ups and is not cleared after use; Clk_Yes does
    /// nothing while it is null.
    /// </summary>
    public static delegateVoidVoid Callback = null;

    public static KZConfirm _instance
    {
        get { return KZPopup.Instance.GetComponent<KZConfirm>(); }
    }

    // Use this for initialization
    void Awake()
    {
        ConfirmTrs.gameObject.SetActive(false);
    }

    // Use this for initialization
    void Start()
    {

    }

    public void Show_Confirm_PopUp(enumKZPOPUPTYPE type)
    {
        KZPause._instance.CallBackProcess(LOBBY_TYPE.CONFIRM);
        
        ConfirmTrs.gameObject.SetActive(true);

        // Types not listed here leave Desc holding the text it last had.
        switch (type)
        {
            case enumKZPOPUPTYPE.CONFIRM:
                {
                    Desc.text = ZGLocalize.Text("ID_ASK_CONFIRM");
                    break;
                }
            case enumKZPOPUPTYPE.ASK_BUY:
                {
                    Desc.text = ZGLocalize.Text("ID_ASK_BUY");
                    break;
                }
            case enumKZPOPUPTYPE.ASK_OUT:
                {
                    Desc.text = ZGLocalize.Text("ID_ASK_OUT");
                    break;
                }
            case enumKZPOPUPTYPE.ASK_CHANGE:
                {
                    Desc.text = ZGLocalize.Text("ID_ASK_CHANGE");
                    break;
                }
            case enumKZPOPUPTYPE.ASK_EXIT:
                {
                    Desc.text = ZGLocalize.Text("ID_ASK_EXIT");
                    break;
                }
        }

        NoButtonLabel.text = ZGLocalize.Text("ID_NO");
        YesButtonLabel.text = ZGLocalize.Text("ID_YES");
    }

    public void Clk_Yes()
    {
        if (Callback != null)
        {
            Callback();

            ConfirmTrs.gameObject.SetActive(false);
            
            // Only Yes clears the pause callback; No leaves it as it was.
            KZPause.CallbackPopUp = null;
            
            ZGSoundMgr.PlaySound("Button_click");
        }
    }

    public void Clk_No()
    {
        ConfirmTrs.gameObject.SetActive(false);
        
        ZGSoundMgr.PlaySound("Button_click");
    }
}
