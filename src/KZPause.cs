/*
 * Runs the pause menu and routes the Android back key to whichever screen or popup is current.
 * Other screens call CallBackProcess with their LOBBY_TYPE, which sets two static delegates:
 * Callback for the underlying screen and CallbackPopUp for an overlaid popup. Update gives
 * CallbackPopUp priority and clears it after one use; otherwise it runs Callback, defaulting to
 * the exit confirmation outside the tutorial. Open and Close show the pause panel and freeze or
 * restore Time.timeScale, and the sound buttons toggle the global options.
 */
using UnityEngine;

public class KZPause : MonoBehaviour {
    public delegate void delegateVoidVoid();

    public static KZPause _instance
    {
        get
        {
            return KZPopup.Instance.GetComponent<KZPause>();
        }
    }

    public UILabel Title;

    /// <summary>
    /// Handler for the current screen; it persists across presses until CallBackProcess replaces
    /// it.
    /// </summary>
    public static delegateVoidVoid Callback = null;

    public Transform PauseTrs;
    public UILabel CountinueLabel;
    public UILabel OutLabel;
    public UILabel ExitLabel;
    public UILabel BgmLabel;
    public UILabel EffectLabel;
    public UISprite _bgmOffSprite;
    public UISprite _effectOnOffSprite;

    /// <summary>
    /// Handler for the topmost popup; Update clears it after invoking it once, so the next press
    /// falls through to Callback.
    /// </summary>
    public static delegateVoidVoid CallbackPopUp;
    /// <summary>
    /// Found by name the first time CallBackProcess needs it.
    /// </summary>
    KZLobby _kzlobby;

	// Use this for initialization
	void Awake () {
        // Starts hidden with time running normally.
        Close();
	}

    void Start()
    {
        _bgmOffSprite.gameObject.SetActive(!ZGOPTION.BGMSOUND);
        _effectOnOffSprite.gameObject.SetActive(!ZGOPTION.EFFECTSOUND); 
    }
	
	// Update is called once per frame
	void Update () 
    {
        // Back-key routing only runs on Android.
        if (Application.platform == RuntimePlatform.Android)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                if(CallbackPopUp == null)
                {
                    // With no screen handler the back key defaults to the exit confirmation;
                    // during the lobby tutorial the press does nothing.
                    if(Callback == null)
                    {
                        if(KZTutorialLobby.isTutorial == false)
                        {
                            Callback = Clk_Exit;
                        }
                    }
                    else
                    {
                        CallbackPopUp = null;
                    }

                    if (Callback != null)
                    {
                        // Callback is not cleared after running, so once Clk_Exit is installed it
                        // stays the handler until another CallBackProcess call.
                        Callback();
                    }
                }
                else
                {
                    // Cleared after the call, so any CallbackPopUp set during the call is
                    // discarded as well.
                    CallbackPopUp();
                    CallbackPopUp = null;
                }
            }
        }        
	}    

    void Open()
    {
        Title.text = ZGLocalize.Text("ID_PAUSE");
        CountinueLabel.text = ZGLocalize.Text("ID_CONTINUE");
        OutLabel.text = ZGLocalize.Text("ID_OUT");
        ExitLabel.text = ZGLocalize.Text("ID_EXIT");
        BgmLabel.text = ZGLocalize.Text("ID_BGM");
        EffectLabel.text = ZGLocalize.Text("ID_EFFECT");
        
        PauseTrs.gameObject.SetActive(true);
        // A timeScale of 0 stops scaled time, so Time.deltaTime and WaitForSeconds stall while
        // paused.
        Time.timeScale = 0;
    }

    void Close()
    {
        PauseTrs.gameObject.SetActive(false);
        // Awake calls this, so creating the popup object also sets normal game speed.
        Time.timeScale = 1.0f;
    }

    /// <summary>
    /// Also installed as the PLAY back-key handler, so back during play opens this menu and
    /// switches the handler to Clk_Continue.
    /// </summary>
    public static void Clk_Pause()
    {
        if (_instance != null)
        {
            _instance.CallBackProcess(LOBBY_TYPE.PAUSE);
            _instance.Open();
        }
    }

    public void Clk_Continue()
    {
        // Reinstalls Clk_Pause as the back handler before unfreezing time.
        CallBackProcess(LOBBY_TYPE.PLAY);
        Close();
    }

    public void Clk_Out()
    {        
        KZConfirm.Callback = Out;
        KZConfirm._instance.Show_Confirm_PopUp(enumKZPOPUPTYPE.ASK_OUT);
    }

    void Out()
    {
        // Unpauses and ends fever before loading the lobby scene.
        Close();
        KZFeverUI.FeverEnd();

        KZLoading.LoadLevel("Lobby", null, 1f);
        ZGSoundMgr.ChangeBGMSound("bgm_main");
    }

    public void Clk_Exit()
    {
        KZConfirm.Callback = Exit;
        KZConfirm._instance.Show_Confirm_PopUp(enumKZPOPUPTYPE.ASK_EXIT);
    }

    void Exit()
    {
        Application.Quit();
    }
    
    /// <summary>
    /// Screen types set Callback and clear CallbackPopUp; popup types set only CallbackPopUp and
    /// leave the screen handler beneath them in place. ATTEND2 changes neither. LOBBY, LOADING and
    /// unlisted types clear both, so in the lobby the next back press falls back to the exit
    /// confirmation in Update.
    /// </summary>
    public void CallBackProcess(LOBBY_TYPE type)
    {
        if (_kzlobby == null)
        {      
            // Needs an object named UI Root carrying KZLobby.
            _kzlobby = GameObject.Find("UI Root").GetComponent<KZLobby>();
        }

        switch (type)
        {
            case LOBBY_TYPE.LOBBY:
                Callback = null;
                CallbackPopUp = null;                
                break;
            case LOBBY_TYPE.CHARACTER:
                Callback = _kzlobby.Clk_Lobby;
                CallbackPopUp = null;                
                break;
            case LOBBY_TYPE.UPGRADE:
                Callback = _kzlobby.Clk_Lobby;
                CallbackPopUp = null;                
                break;
            case LOBBY_TYPE.INVENTORY:
                Callback = _kzlobby.Clk_CloseInven;
                CallbackPopUp = null;                
                break;
            case LOBBY_TYPE.SHOP:
                Callback = _kzlobby.Clk_Lobby;
                CallbackPopUp = null;                
                break;
            case LOBBY_TYPE.DARKSHOP:
                Callback = _kzlobby.Clk_Lobby;
                CallbackPopUp = null;                
                break;
            case LOBBY_TYPE.ACHIEVE:
                Callback = _kzlobby.Clk_Lobby;
                CallbackPopUp = null;                
                break;
            case LOBBY_TYPE.MAP:
                Callback = _kzlobby.Clk_Lobby;
                CallbackPopUp = null;                
                break;
            case LOBBY_TYPE.PAUSE:
                Callback = Clk_Continue;
                CallbackPopUp = null;                
                break;
            case LOBBY_TYPE.STAGE:
                // The stage popup sits over the lobby, so the existing screen Callback is kept.
                CallbackPopUp = _kzlobby.Clk_CloseStagePopUp;                                
                break;
            case LOBBY_TYPE.QUEST:
                CallbackPopUp = KZQuest._instance.Clk_Back;
                break;
            case LOBBY_TYPE.CARTOON:
                CallbackPopUp = KZCartoonList._instance.Clk_Back;
                break;
            case LOBBY_TYPE.OPTION:
                CallbackPopUp = KZPopup.Instance.Clk_CloseOption;
                break;
            case LOBBY_TYPE.ATTEND1:
                CallbackPopUp = KZAttendEvent._instance.Clk_Attend;                
                break;
            case LOBBY_TYPE.ATTEND2:
                break;
            case LOBBY_TYPE.HELP:
                CallbackPopUp = KZHelp._instance.Clk_Back;
                break;
            case LOBBY_TYPE.CONFIRM:
                CallbackPopUp = KZConfirm._instance.Clk_No;
                break;
            case LOBBY_TYPE.CREDIT:
                CallbackPopUp = KZCredit._instance.Clk_Back;
                break;
            case LOBBY_TYPE.LANGUAGE:
                CallbackPopUp = KZLanguage._instance.Clk_Back;
                break;
            case LOBBY_TYPE.LOBBY_POPUP:
                CallbackPopUp = _kzlobby.PopUpMessageClose;
                break;       
            case LOBBY_TYPE.LOADING:
                Callback = null;
                CallbackPopUp = null;
                break;
            case LOBBY_TYPE.PLAY:
                Callback = Clk_Pause;
                CallbackPopUp = null;
                break;
            default:
                Callback = null;
                CallbackPopUp = null;                              
                break;
        }
    }

    public void Clk_BgmSound()
    {
        ZGOPTION.BGMSOUND = !ZGOPTION.BGMSOUND;
        _bgmOffSprite.gameObject.SetActive(!ZGOPTION.BGMSOUND);

        if(ZGOPTION.BGMSOUND == true)
        {
            // Integer division maps the current map to a track: map 0 gives 0, maps 1 and 2 give
            // 1, maps 3 and 4 give 2.
            ZGSoundMgr.PlayBGMSound((KZPlayerData.GetInstance().PlayerCharacter.CurrentMap + 1) / 2);
        }
    }

    public void Clk_EffectSound()
    {
        ZGOPTION.EFFECTSOUND = !ZGOPTION.EFFECTSOUND;
        _effectOnOffSprite.gameObject.SetActive(!ZGOPTION.EFFECTSOUND);
        // Plays a sample effect right after toggling.
        ZGSoundMgr.PlaySound("attack");
    }

}
