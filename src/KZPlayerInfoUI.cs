/*
 * In-game HUD for HP, experience, level, coins and potions. Awake publishes the instance to static
 * methods called from elsewhere: Refresh and CoinRefresh do nothing without an instance, while
 * OnChangeUI, OnDeathKnightModeUI and EffectCamera require one. Start caches the player data and
 * stats that GaugeRefresh reads, so a refresh relies on Start having run. The button handlers
 * forward to the player and to the potion process.
 */
using UnityEngine;

public class KZPlayerInfoUI : MonoBehaviour
{
    static KZPlayerInfoUI _instance = null;

    void Awake()
    {
        // A later Awake replaces the stored instance.
        _instance = this;
    }

    const string _faceName_zig = "profile_zig";
    const string _faceName_zag = "profile_zag";

    public UIProgressBar _hpProgress;
	public UIProgressBar _expProgress;
    public UISprite _faceSprite;
    public UILabel _levelLabel;
	public UILabel _hpLabel;

	KZPlayerData _playerData;
	KZSvCharacter _characterData;
	KZSvStat _characterStats;

    public KZPotionProcess _potionProc;

    public GameObject[] _landscapeButton;
    public GameObject[] _portraitButton;

    public KZCoinProcess _coinProc;

    public Transform _effectCameraTRS;

    Transform _deathKnightModeUI;

    void Start()
    {
        _playerData = KZPlayerData.GetInstance();
        _faceSprite.spriteName = (_playerData.PlayerCharacterType == enumKZCHARACTER.ZIG) ? _faceName_zig : _faceName_zag;
        _characterData = _playerData.PlayerCharacter;
		_characterStats	= _characterData.GetStat ();

        _potionProc.Init( _characterData.GetItem( enumKZItemType.POTION ) );

        Refresh();
    }

    void Update()
    {
        _potionProc.Update(Time.deltaTime);
    }

    void GaugeRefresh()
    {
		// Experience needed for the next level, with the level raised to at least 1; the bar shows
		// EXP over this amount.
		int levelUPExp 		= ZGDataContainer.GetExp(Mathf.Max( 1 ,_characterStats.LEVEL));
        _hpProgress.value 	= (float)_characterData.HP / (float)_characterData.MaxHP ;
        _expProgress.value	= (float)  _characterStats.EXP / levelUPExp;
        _levelLabel.text 	= _characterStats.LEVEL.ToString();

		// Negative HP shows as 0, e.g. HP -3 with max 50 shows 0/50.
		_hpLabel.text		= string.Format("{0}/{1}" , Mathf.Max( 0 , _characterData.HP ) , _characterData.MaxHP);
        _coinProc.Refresh();
    }

    public static void Refresh()
    {
        if (_instance != null)
            _instance.GaugeRefresh();
    }

    public static void CoinRefresh()
    {
        if (_instance != null)
            _instance._coinProc.Refresh();
    }

    public void Clk_Potion()
    {
        _potionProc.Clk( _characterData );
    }

    void PotionBounceOff()
    {
        _potionProc.BounceOff();
    }

    public void Clk_Shield()
    {
        //갑옷켜짐
        ZGPlayer.player.OnShield( true );
    }

    public void Release_Shield()
    {
        //갑옷꺼짐
        ZGPlayer.player.OnShield(false);
    }

	public void Clk_Left()
	{
		ZGPlayer.player.Clk_Left ();
	}

	public void Clk_RIght()
	{
		ZGPlayer.player.Clk_RIght ();
	}

    /// <summary>
    /// The landscape and portrait button sets are always shown opposite to each other.
    /// </summary>
    public static void OnChangeUI( bool isLandScape )
    {
        for (int i = 0; i < _instance._landscapeButton.Length; i++) _instance._landscapeButton[i].SetActive( isLandScape );
        for (int i = 0; i < _instance._portraitButton.Length; i++) _instance._portraitButton[i].SetActive( !isLandScape );
    }

    /// <summary>
    /// Creates the mini-game from its prefab once and reuses it; its first child holds the
    /// component that starts a round. If the prefab is missing, nothing happens.
    /// </summary>
    public static void OnDeathKnightModeUI(KZBossMonster boss)
    {
        if( _instance._deathKnightModeUI == null )
        {
            Transform t =  ZGDataContainer.GetPrefab("DeathModeObject");
            if( t != null )
            {
                _instance._deathKnightModeUI = KZUTIL.Instantiate<Transform>(t, _instance.transform);
            }
        }
        
        if( _instance._deathKnightModeUI != null )
            _instance._deathKnightModeUI.GetChild(0).GetComponent<KZDeathKnightModeUI>().Init( boss );
    }

    public static Transform EffectCamera
    {
        get { return _instance._effectCameraTRS; }
    }
}
