/*
 * Shows the six collected fever letters and runs the fever round. Awake caches each letter's
 * UISprite in slot order H, A, E1, R, Y, E2. SetUI and MoveFeverIcon index that array by the
 * FEVER_TYPE value, so the order must match the enum. Start paints every slot from the saved
 * player fever data, and MoveFeverIcon spawns a KZFeverItem that flies to a slot. Static state
 * links the round: FeverStart saves play time and zeroes coins, FeverEndMap spends the letters and
 * pays on clear, and FeverEnd restores the saved time once.
 */
using UnityEngine;

public class KZFeverUI : MonoBehaviour
{
    public Transform _Target_H;
    public Transform _Target_A;
    public Transform _Target_E1;
    public Transform _Target_R;
    public Transform _Target_Y;
    public Transform _Target_E2;
    public Transform _feverIconTRS;

    public TweenAlpha _inTween;
    public TweenAlpha _outTween;

    /// <summary>
    /// Six slots, filled in Awake; a missing link only logs an error and leaves that slot null.
    /// </summary>
    private UISprite[] _feverUI = new UISprite[6];

    /// <summary>
    /// Play time captured by FeverStart and written back by FeverEnd.
    /// </summary>
    public static float _savePlayTime;
    /// <summary>
    /// Coins gathered during fever; zeroed at FeverStart and added to the player's coins only on a
    /// cleared FeverEndMap.
    /// </summary>
    public static int _feverCoinCount;
    private static bool _feverIsClear;
    /// <summary>
    /// Set by FeverEndMap and cleared by FeverEnd, so the saved play time is restored only once per
    /// fever.
    /// </summary>
    private static bool _isFeverLastMap = false;
    private void Awake()
    {
        if (_Target_H != null)
        {
            _feverUI[0] = _Target_H.GetComponent<UISprite>();
        }
        else
        {
            Debug.LogError("_Target_H is Link Error");
        }

        if (_Target_A != null)
        {
            _feverUI[1] = _Target_A.GetComponent<UISprite>();
        }
        else
        {
            Debug.LogError("_Target_A is Link Error");
        }

        if (_Target_E1 != null)
        {
            _feverUI[2] = _Target_E1.GetComponent<UISprite>();
        }
        else
        {
            Debug.LogError("_Target_E1 is Link Error");
        }

        if (_Target_R != null)
        {
            _feverUI[3] = _Target_R.GetComponent<UISprite>();
        }
        else
        {
            Debug.LogError("_Target_R is Link Error");
        }

        if (_Target_Y != null)
        {
            _feverUI[4] = _Target_Y.GetComponent<UISprite>();
        }
        else
        {
            Debug.LogError("_Target_Y is Link Error");
        }

        if (_Target_E2 != null)
        {
            _feverUI[5] = _Target_E2.GetComponent<UISprite>();
        }
        else
        {
            Debug.LogError("_Target_E2 is Link Error");
        }
    }

    // Use this for initialization
    private void Start()
    {
        // Slot i is painted from saved entry i; null entries are skipped and keep the sprite set
        // in the scene.
        KZSvFeverData[] data = KZPlayerData.GetInstance().PlayerCharacter._feverData;
        if (data != null)
        {
            for (int i = 0; i < data.Length; i++)
            {
                if (data[i] != null)
                {
                    SetUI(i, data[i].IsTake);
                }
            }
        }
    }

    /// <summary>
    /// A taken letter shows its own sprite at full white, and an untaken one shows the generic bar
    /// tinted black at half alpha. feverType is used directly as the array index, 0 to 5.
    /// </summary>
    public void SetUI(int feverType, bool isTake)
    {
        if (isTake)
        {
            _feverUI[feverType].spriteName = GetFeverSpriteName((FEVER_TYPE)feverType);
            _feverUI[feverType].color = Color.white;
        }
        else
        {
            _feverUI[feverType].spriteName = "fever_bar";
            _feverUI[feverType].color = new Color(0f, 0f, 0f, 0.5f);
        }
    }

    public static string GetFeverSpriteName(FEVER_TYPE feverType)
    {
        // A type outside the six cases falls through and returns an empty name.
        string ret = string.Empty;
        switch (feverType)
        {
            case FEVER_TYPE.H: ret = "fever_h"; break;
            case FEVER_TYPE.A: ret = "fever_a"; break;
            case FEVER_TYPE.E1: ret = "fever_e1"; break;
            case FEVER_TYPE.R: ret = "fever_r"; break;
            case FEVER_TYPE.Y: ret = "fever_y"; break;
            case FEVER_TYPE.E2: ret = "fever_e2"; break;
        }

        return ret;
    }

    public void MoveFeverIcon(Vector3 startPos, FEVER_TYPE feverType)
    {
        // Converts a world point from the main camera into the UI camera's world space via screen
        // coordinates, then flattens z so the icon sits on the UI plane.
        startPos = Camera.main.WorldToScreenPoint(startPos);
        startPos = ZGUIManager._instance._UIcamera.ScreenToWorldPoint(startPos);
        startPos.z = 0f;

        // The item is parented to this UI and is given the slot transform for its type as the
        // tween target.
        KZFeverItem feverItemObj = KZUTIL.Instantiate<KZFeverItem>(_feverIconTRS, transform);
        feverItemObj.transform.position = startPos;
        feverItemObj.Init(this, _feverUI[(int)feverType].cachedTransform, feverType);
    }

    public static bool IsFever
    {
        get
        {
            // True only when fever data exists and every entry is taken. A null player, character,
            // array or entry logs an error and counts as not fever. An empty array returns true.
            KZPlayerData playerData = KZPlayerData.GetInstance();

            if (playerData == null)
            {
                Debug.LogError("playerData Error");
                return false;
            }

            KZSvCharacter character = playerData.PlayerCharacter;

            if (character == null)
            {
                Debug.LogError("characer Error");
                return false;
            }

            if (character._feverData == null)
            {
                Debug.LogError("_feverData Error");
                return false;
            }

            for (int i = 0; i < KZPlayerData.GetInstance().PlayerCharacter._feverData.Length; i++)
            {
                if (character._feverData[i] != null)
                {
                    if (!KZPlayerData.GetInstance().PlayerCharacter._feverData[i].IsTake)
                    {
                        return false;
                    }
                }
                else
                {
                    Debug.LogError("_feverData Array Error");
                    return false;
                }
            }

            return true;
        }
    }

    public static bool IsFeverLastMap
    {
        get
        {
            return _isFeverLastMap;
        }
    }

    public static void FeverStart()
    {
        // Saves the running play time so FeverEnd can restore it after the fever map, then loads
        // PlayScene through KZLoading and covers the UI.
        _savePlayTime = ZGPlayer.player._playTime;
        _feverCoinCount = 0;
        KZLoading.LoadLevel("PlayScene", null, 1f);
        ZGUIManager._instance.OnCover(true);
        PlayerQuestInGameCheckedClass.ENTER_FEVER();
    }

    public static bool ClearFever
    {
        get
        {
            return _feverIsClear;
        }
    }

    public static void FeverEndMap(bool isClear = true)
    {
        // Calls Use on each fever entry before the save below.
        for (int i = 0; i < KZPlayerData.GetInstance().PlayerCharacter._feverData.Length; i++)
        {
            KZPlayerData.GetInstance().PlayerCharacter._feverData[i].Use();
        }

        _feverIsClear = isClear;
        if (isClear)
        {
            // Fever coins are credited only on a clear; the count itself is reset at the next
            // FeverStart.
            KZPlayerData.GetInstance().Coin += _feverCoinCount;
        }

        // Saves after the letters are used and the coins added, so both persist together. It then
        // flags the last map and triggers replay through the clear/defeat popup.
        KZPlayerData.GetInstance().Save();
        _isFeverLastMap = true;
        ZGUIManager._instance._clearDefeatpopup.Clk_RePlay();
    }

    public static void FeverEnd()
    {
        // Acts only after FeverEndMap; a second call does nothing, so play time is never restored
        // twice.
        if (_isFeverLastMap)
        {
            _isFeverLastMap = false;
            ZGPlayer.player._playTime = _savePlayTime;
        }
    }
}
