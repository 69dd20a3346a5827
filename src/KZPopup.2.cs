/*
 * Central popup host: a lazily created singleton that persists across scenes and owns the option
 * panel, loading bar and tutorial, and on whose object the other popup components are looked up.
 * Instance loads and instantiates the Popup UI prefab on first use; Awake keeps the first copy
 * alive and destroys later ones. Open finds popup data by ID and dispatches on its style to one of
 * three popup objects. OpenOption registers the back-key handler, stores a close action and shows
 * the option panel, and Clk_CloseOption reverses that.
 */
using System;
using UnityEngine;

public class KZPopup : MonoBehaviour 
{
	#region [Var]

	public KZExcelLoader_Popup _popupData;

	/// <summary>
	/// Set by OpenOption, run once by Clk_CloseOption and then cleared; null when none was given.
	/// </summary>
	System.Action _closeAction;

	/// <summary>
	/// 팝업 메시지 패널
	/// </summary>
	public GameObject _popupPanel;
    public Transform CameraTrs;
	/// <summary>
	/// 로딩바 오브젝트
	/// </summary>
	public GameObject _loadingBar;

	/// <summary>
	/// Static, so the tutorial panel is created once and shared while it exists.
	/// </summary>
	static KZTutorial _tutorial;

    public KZPopupOK _okPopup = new KZPopupOK();
    public KZPopupYESNO _yesPopup = new KZPopupYESNO();
    public KZPopupBuy _buyPopup = new KZPopupBuy();
    public KZOptionPopup _option = new KZOptionPopup();

	/// <summary>
	/// 팝업 인스턴스
	/// </summary>
	static KZPopup _instance = null;


	#endregion

	#region [Prop]

	/// <summary>
	/// 팝업 인스턴스 속성
	/// </summary>
	public static KZPopup Instance
	{
		// Instantiating the prefab runs its Awake, which already assigns _instance; GetComponent
		// then yields that same component. If the prefab has no KZPopup, null is returned and the
		// next access loads again.
		get
		{
			if (_instance == null)
			{
				GameObject popupObject = Resources.Load("Popup UI") as GameObject;

                popupObject = GameObject.Instantiate(popupObject);
                _instance = popupObject.GetComponent<KZPopup>();

                

				if (_instance == null)
				{
					return null;
				}
			}

			return _instance;
		}
	}
	#endregion

	#region [MonoFunction]

	// Use this for initialization
	void Awake()
	{
		// A later copy, such as one placed in a scene after the prefab was created, destroys
		// itself so only the first survives.
		if (_instance != null)
		{
			Destroy(this.gameObject);
		}
		else
		{
			_instance = this;
			// Kept across scene loads so the popup components and the static back-key state stay
			// reachable.
			GameObject.DontDestroyOnLoad(this.gameObject);

            _popupPanel.SetActive(false);
            // The option panel starts closed.
            _option.Close();
		}
	}

	/// <summary>
	/// The start.
	/// </summary>
	void Start () 
	{
        _loadingBar.SetActive(false);
	}

	#endregion

	#region [Manager]

	/// <summary>
	/// Open the specified PopupID.
	/// </summary>
	/// <param name="PopupID">Popup I.</param>
	public static void Open(string PopupID)
	{
		// A missing loader or unknown ID is ignored; styles other than the three handled do
		// nothing.
		if (Instance == null)
		{
			return;
		}
		
		KZExcelLoader_Popup excelLoader = Instance._popupData;
		if (excelLoader != null)
		{
			tagKZPopupData data = excelLoader.Find(PopupID);
			
			if (data != null)
			{
				switch (data.Style)
				{
				case eumPopupStyle.OK:
					Instance._okPopup.Open(data);
					break;
				case eumPopupStyle.YESNO:
					Instance._yesPopup.Open(data);
					break;
				case eumPopupStyle.BUY:
					Instance._buyPopup.Open(data);
					break;
                }
            }
        }
	}

	public static void OpenOption(System.Action closeAction = null)
	{
        // Registers Clk_CloseOption as the back-key handler before the panel shows.
        KZPause._instance.CallBackProcess(LOBBY_TYPE.OPTION);
		Instance._closeAction = closeAction;
		Instance._option.Open(null);
	}

    /// <summary>
    /// Runs the stored close action first, then clears it, hides the panel and sets timeScale to 1
    /// no matter what paused it.
    /// </summary>
    public void Clk_CloseOption()
    {
        if(_closeAction != null)
        {
            _closeAction();
        }

        _closeAction = null;
        _option.Close();

        Time.timeScale = 1;
    }

	public void Clk_Language()
	{
		_option.OnLanguage();
	}

	public void Clk_BgmSound()
	{
		_option.OnBgmSound();
	}

	public void Clk_EffectSound()
	{
        _option.OnEffectSound();
	}

    public void Clk_CarToon()
    {
        _option.OnCartoon();
    }

    public void Clk_Help()
    {
        _option.OnHelp();
    }

	public void Clk_Credit()
	{
		_option.OnCredit();
	}

	public void Clk_Community()
	{
		_option.OnCommunity();
	}
	
	public void Clk_Mail()
	{
		_option.OnMail();
	}

	public void Clk_Upload()
	{
		_option.OnUpload();
	}

	public void Clk_Download()
	{
		_option.OnDownLoad();
	}
	#endregion

	#region [Tutorial]
	/// <summary>
	/// Operns the tutorial.
	/// </summary>
	/// <param name="ID">Identifier.</param>
	/// <param name="action">Action.</param>
	public void OnOpenTutorial(string ID, System.Action action)
	{
		// Loads the tutorial panel and parents it under this object on first request; if the
		// resource is missing, the request is dropped and the action is not run.
		if (_tutorial == null)
		{
			GameObject go = Resources.Load("Tutorial Panel depth 1000") as GameObject;

			if (go != null)
			{
				_tutorial = KZUTIL.Instantiate<KZTutorial>(go.transform, transform);
			}
		}
		if (_tutorial != null)
		{
			_tutorial.Play(ID, action);
		}
	}
    #endregion
	
    #region [LoadingBar]

    public void Show_LoadingBar()
    {
        _loadingBar.SetActive(true);
    }

    public void Hide_LoadingBar()
    {
        _loadingBar.SetActive(false);
    }
	#endregion
}

/// <summary>
/// Shape shared by the popup variants; Open receives the data row found by ID, which KZOptionPopup
/// ignores.
/// </summary>
public abstract class KZPopupBase
{
	public abstract void Open(tagKZPopupData data);
	public abstract void Close();
}

[System.Serializable]
public class KZPopupOK : KZPopupBase
{
    
    public override void Open(tagKZPopupData data)
    {
    }

    public override void Close()
    {
    }
}

[System.Serializable]
public class KZPopupYESNO : KZPopupBase
{
    public override void Open(tagKZPopupData data)
    {
    }

    public override void Close()
    {
    }
}

[System.Serializable]
public class KZPopupBuy : KZPopupBase
{    
    public override void Open(tagKZPopupData data)
    {
    }

    public override void Close()
    {
    }
}

[System.Serializable]
public class KZOptionPopup : KZPopupBase
{
	public GameObject _optionPanel;    
    public UISprite _bgmOffSprite;
    public UISprite _effectOnOffSprite;

    public UILabel _titleLabel;
    public UILabel _languageLabel;
    public UILabel _bgmLabel;
    public UILabel _effectLabel;
    public UILabel _creditLabel;
    public UILabel _cartoonLabel;
    public UILabel _helpLabel;


	/// <summary>
	/// Every open refreshes the off indicators from the current sound flags and relocalizes all
	/// labels, so a language change shows on the next open.
	/// </summary>
	public override void Open(tagKZPopupData data)
	{
		_optionPanel.gameObject.SetActive(true);        
        _bgmOffSprite.gameObject.SetActive(!ZGOPTION.BGMSOUND);
        _effectOnOffSprite.gameObject.SetActive(!ZGOPTION.EFFECTSOUND); 

        _titleLabel.text = ZGLocalize.Text("ID_OPTION");
        _languageLabel.text = ZGLocalize.Text("ID_LANGUAGE");
        _bgmLabel.text = ZGLocalize.Text("ID_BGM");
        _effectLabel.text = ZGLocalize.Text("ID_EFFECT");
        _creditLabel.text = ZGLocalize.Text("ID_CREDIT");
        _cartoonLabel.text = ZGLocalize.Text("ID_CARTOON");
        _helpLabel.text = ZGLocalize.Text("ID_HELP");
	}

	public override void Close()
	{
		_optionPanel.gameObject.SetActive(false);
	}

    public void OnLanguage()
    {
        // The language panel replaces the option back-key handler with its own Clk_Back.
        KZLanguage._instance.Show_Language();
    }

	public void OnBgmSound()
	{
		// Unlike KZPause, this restarts the main menu track rather than a map-based one.
		ZGOPTION.BGMSOUND = !ZGOPTION.BGMSOUND;
        _bgmOffSprite.gameObject.SetActive(!ZGOPTION.BGMSOUND);
		if(ZGOPTION.BGMSOUND == true)
		{
			ZGSoundMgr.PlayBGMSound("bgm_main");
		}
	}

	public void OnEffectSound()
	{
        ZGOPTION.EFFECTSOUND = !ZGOPTION.EFFECTSOUND;
        _effectOnOffSprite.gameObject.SetActive(!ZGOPTION.EFFECTSOUND);
		ZGSoundMgr.PlaySound("attack");
	}

    public void OnCartoon()
    {
        KZCartoonList._instance.Open_CartoonList();
        ZGSoundMgr.PlaySound("Button_click");
    }

    public void OnHelp()
    {
        KZHelp._instance.Open_Control();
    }

	public void OnCredit()
	{
        KZCredit._instance.Show_Credit();
    }

	public void OnCommunity()
	{
		Debug.Log("Clk_Community");
	}

	public void OnMail()
	{
		Debug.Log("Clk_Mail");
	}

	public void OnUpload()
	{
		Debug.Log("Clk_Upload");
	}

	public void OnDownLoad()
	{
		Debug.Log("Clk_Download");
	}
}
