/*
 * Counts down the wait for the lobby's free-coin reward and writes the remaining time to a lobby
 * label each frame. The remaining seconds are static: Awake loads them from PlayerPrefs, or 30
 * minutes if nothing is saved, and they are saved on quit or pause. When they run out, the label
 * shows a localized ready message, a UI effect plays on the lobby sprite and the countdown stops.
 */
using UnityEngine;

public class KZFreeCoinTime : MonoBehaviour {

    /// <summary>
    /// In seconds: 1800 is 30 minutes.
    /// </summary>
    public const float DefaultTime = 1800;
    
    public const int defaultCoin = 200;
    public const int incCoin     = 50;
    
    public static float time;
    
    [System.NonSerialized]
    public int freeCoin = defaultCoin;

    public static UISprite      _lobbyFreeCoin      = null;
    public static UILabel      _lobbyFreeCoinLabel = null;

    public bool paused = false;

    string timeString = string.Empty;

    public static KZFreeCoinTime _instance
    {
        get { return KZPopup.Instance.GetComponent<KZFreeCoinTime>(); }
    }

    // Use this for initialization
    void Awake ()
    {
        time = PlayerPrefs.GetFloat("FreeCoinTime", DefaultTime);
    }
	
    // Use this for initialization
	void Start () {
	
    }

    public void StartTimer(Transform spriteTrs, Transform labelTrs)
    {
        if (_lobbyFreeCoin == null || _lobbyFreeCoinLabel == null)
        {
            // Binds only while either reference is missing, so the first lobby widgets passed in
            // stay in use.
            _lobbyFreeCoin = spriteTrs.GetComponent<UISprite>();
            _lobbyFreeCoinLabel = labelTrs.GetComponent<UILabel>();
        }
    }
    
    // Update is called once per frame
    void Update ()
    {
        if (!paused)
        {
            if (time > 0)
            {
                time -= Time.deltaTime;
                // Whole minutes, then seconds padded to two digits: 125.7 gives "2:05".
                timeString = ((int)(time / 60)) + ":" + ((int)(time % 60)).ToString("D2");
            }
            else
            {
                timeString = ZGLocalize.Text("ID_RECEIVE_FREE_COIN"); 
                
                if (_lobbyFreeCoin != null)
                {
                    KZUIEffect.instance.FreeCoinTime(_lobbyFreeCoin.transform, true);
                }
                
                // Setting paused stops the countdown and sends later frames to the ready-text
                // branch.
                paused = true;
            }
        }
        else
        {
            timeString = ZGLocalize.Text("ID_RECEIVE_FREE_COIN");
        }

        if (_lobbyFreeCoinLabel != null)
        {
            _lobbyFreeCoinLabel.text = timeString;
        }
    }
    
    void OnApplicationQuit()
    {
        PlayerPrefs.SetFloat("FreeCoinTime", Mathf.Round(time));
    }
    
    void OnApplicationPause(bool pauseStatus)
    {
        // paused mirrors the application state, and the remaining time is saved rounded to whole
        // seconds, so 1234.6 is stored as 1235.
        paused = pauseStatus;
        
        PlayerPrefs.SetFloat("FreeCoinTime", Mathf.Round(time));
    }
}
