/*
 * Chooses and persists the display language. Awake reads a saved code from PlayerPrefs, falls back
 * to the device language when none is saved, and applies it. Clk_Change asks for confirmation and
 * SelectOK maps the chosen code back to a SystemLanguage. SelectedLanguage is the one place that
 * sets ZGLocalize.MyLanguage, saves the code, updates the flag sprite and closes both this panel
 * and the option popup.
 */
using UnityEngine;

public class KZLanguage : MonoBehaviour
{

    public static KZLanguage _instance
    {
        get
        {
            return KZPopup.Instance.GetComponent<KZLanguage>();
        }
    }

    public GameObject Language;
    public UISprite LangSprite;
    public UILabel Title;


    /// <summary>
    /// Language code, one of KOR, TPE, JPN or USA once applied; Clk_Change also writes it before
    /// confirmation.
    /// </summary>
    string selectedLan = string.Empty;

	void Awake () 
    {        
        Language.SetActive(false);

        selectedLan = PlayerPrefs.GetString("LanGuage");

        if (string.IsNullOrEmpty(selectedLan))
        {
            // Languages other than the four supported ones become English inside SelectedLanguage.
            SelectedLanguage(Application.systemLanguage);
        }
        else
        {
            // The saved code is already in selectedLan, so SelectOK reapplies it.
            SelectOK();
        }
	}
	
	void Start () {
	}

    public void Show_Language()
    {
        // Makes this panel's Clk_Back the Android back-key handler while it is open.
        KZPause._instance.CallBackProcess(LOBBY_TYPE.LANGUAGE);
        Title.text = ZGLocalize.Text("ID_LANGUAGE");
        Language.SetActive(true);
        ZGSoundMgr.PlaySound("Button_click");
    }

    public void Clk_Change(string name)
    {
        // The chosen code is stored at once; it is applied only when the confirm popup calls
        // SelectOK.
        KZConfirm.Callback = SelectOK;
        KZConfirm._instance.Show_Confirm_PopUp(enumKZPOPUPTYPE.ASK_CHANGE);
        selectedLan = name;
        ZGSoundMgr.PlaySound("Button_click");
    }

    void SelectOK()
    {
        switch (selectedLan)
        {
            case "KOR":
                this.SelectedLanguage(SystemLanguage.Korean);
                break;
            case "TPE":
                this.SelectedLanguage(SystemLanguage.ChineseTraditional);
                break;
            case "JPN":
                this.SelectedLanguage(SystemLanguage.Japanese);
                break;
            case "USA":
                this.SelectedLanguage(SystemLanguage.English);
                break;
            // Unknown codes fall back to Traditional Chinese here, whereas SelectedLanguage falls
            // back to English.
            default:
                this.SelectedLanguage(SystemLanguage.ChineseTraditional);
                break;
        }
    }



	void SelectedLanguage(SystemLanguage language) {
		switch (language) {
		case SystemLanguage.Korean:
			this.selectedLan = "KOR";
			break;
		case SystemLanguage.ChineseTraditional:
			this.selectedLan = "TPE";
			break;
		case SystemLanguage.Japanese:
			this.selectedLan = "JPN";
			break;
		case SystemLanguage.English:
			this.selectedLan = "USA";
			break;
		default:
			this.selectedLan = "USA";
			// Unsupported languages are forced to English so the localizer and the saved code
			// agree.
			language = SystemLanguage.English;
			break;
		}


        ZGLocalize.MyLanguage = language;
		
		PlayerPrefs.SetString("LanGuage", selectedLan);

        LangSprite.spriteName = selectedLan;

        Language.SetActive(false);
        // Also runs the option popup's close action and sets timeScale to 1, including when called
        // from Awake.
        KZPopup.Instance.Clk_CloseOption();
	}

    public void Clk_Back()
    {
        Language.SetActive(false);
        ZGSoundMgr.PlaySound("Button_click");
    }
}
