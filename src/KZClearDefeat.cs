/*
 * Runs the end-of-stage popup for both a clear and a defeat. OpenEndPopup records progress and the
 * star grade in the save data, sets up the panel through SetUI, shows it and saves. On a clear, a
 * chain of callbacks then plays out in order: the last star's fade calls OnTimeEffect, the timer
 * count-up ends in OnItem, and the message-sprite flip ends by rolling rewards through
 * KZClearItemData, revealing the buttons and checking item unlocks. Map, Stage, Level and star are
 * kept in fields because that chain reads them after OpenEndPopup has returned. The Clk_ methods
 * move the player on afterwards.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class KZClearDefeat : MonoBehaviour
{

    private const string _clearMessageSpriteName = "clear";
    private const string _defeatMessageSpriteName = "defeat";

    public ZGGamePlay _gamePlay;

    public UISprite _messageSprite;
    public UISprite _nextButtonSprite;
    public Collider _nextButtonCollider;

    /// <summary>
    /// Objects shown on a clear and hidden on a defeat.
    /// </summary>
    public GameObject[] _defeatOffObject;

    /// <summary>
    /// Panel that SetUI places at y 132 on a clear, or drops from y 1500 to y 45 on a defeat.
    /// </summary>
    public GameObject _defeatClearObj;
    /// <summary>
    /// Star slots: every slot but the last shows the NORMAL grade, and the last slot is the single
    /// star used for every other level. Each slot's first child holds the sprite that fades in.
    /// </summary>
    public UISprite[] _starSprite;
    public UILabel _timerLabel;
    public UILabel _timerLabel_shadow;

    /// <summary>
    /// Buttons that stay hidden on a clear until OnButton runs, and are shown at once on a defeat.
    /// </summary>
    public GameObject[] _ButtonList;

    public KZClearItemData _clearItemUI;

    /// <summary>
    /// Stored by OpenEndPopup for SetClearImageChange, which runs much later at the end of the
    /// clear chain; a defeat leaves them at their previous values.
    /// </summary>
    private int Map;
    private int Stage;
	private enumStageLevel Level = enumStageLevel.NORMAL	;
    private int star;

	private bool _isClear;

    /// <summary>
    /// Rate for SetClearImageChange: it caps the shrink acceleration and scales the regrow lerp.
    /// </summary>
    public float spd = 8f;
	
	void Start ()
	{
		// The popup starts hidden; OpenEndPopup activates it.
		NGUITools.SetActive (this.gameObject, false);
	}

	/// <summary>
	/// Entry point for both outcomes: true records progress and grades the run, false only sets up
	/// the defeat look.
	/// </summary>
	public void OpenEndPopup (bool isClear)
	{
		KZFeverUI.FeverEnd ();

        // Empties the previous reward list, destroys old reward slots and caches the grid
        // transform that the later reward roll instantiates into.
        _clearItemUI.Init ();

		if (isClear) 
		{
	        // Map and Stage are 1-based, hence the minus one when fetching the saved map and
	        // stage.
	        Map   = KZPlayerData.GetInstance().PlayerCharacter.CurrentMap;
	        Stage = KZPlayerData.GetInstance().PlayerCharacter.CurrentStage;
	        Level = (enumStageLevel)KZPlayerData.GetInstance().PlayerCharacter.CurrentStageLevel ;

	        KZSvMap   svMap   = KZPlayerData.GetInstance().PlayerCharacter.GetMap(Map - 1);
	        KZSvStage svStage = svMap.GetStage(Stage - 1);


			// 끝에 플레이한 스테이지라면 다음 스테이지로 플레이할 지점을 바꿔줍니다.
			int nowMapStage  = Map * 100 + Stage;
			// Map and stage are folded into one number, e.g. map 2 stage 7 gives 207, so positions
			// compare in order while Stage stays below 100; replaying an earlier stage leaves the
			// last-played point unchanged.
			int lastMapStage = KZPlayerData.GetInstance().PlayerCharacter.LastMap * 100 + KZPlayerData.GetInstance().PlayerCharacter.LastStage;
			if( nowMapStage >= lastMapStage)
			{
				KZPlayerData.GetInstance().PlayerCharacter.LastMap   = Map;
				KZPlayerData.GetInstance().PlayerCharacter.LastStage = Stage;
			}

			// Each level is graded on its own, and the saved grade keeps the best result through
			// Mathf.Max, so a weaker replay never lowers it.
			star = 0;
	        float perfectTime = ZGDataContainer.GetTimeData( Map , Stage , Level );
			switch( Level )
			{
			case enumStageLevel.NORMAL:
				star = SetGradeCount_NORMAL( perfectTime );
				svStage.Grade_NORMAL = Mathf.Max( svStage.Grade_NORMAL , star );

				// Quest flags are set only for the normal stage type and for the map and stage
				// that Checked_Map1Stage1_2 accepts; a three-star NORMAL clear also sets the star
				// flag.
				if( (int)ZGBlockManager._stageType == (int)enumStageType.NORMAL && PlayerQuestInGameCheckedClass.Checked_Map1Stage1_2( Map , Stage ) )
				{
					PlayerQuestInGameCheckedClass.CLEAR_NORMAL = true;
					if( star == 3 )
					{
						PlayerQuestInGameCheckedClass.CLEAR_STAR	= true;
					}
				}
				break;
			case enumStageLevel.HARD:
				// HARD and HELL give 1 or 0 stars, so their saved grade never goes above 1.
				star = SetGradeCount_HARD( perfectTime );
				svStage.Grade_HARD = Mathf.Max( svStage.Grade_HARD , star );

				if( (int)ZGBlockManager._stageType == (int)enumStageType.NORMAL && PlayerQuestInGameCheckedClass.Checked_Map1Stage1_2( Map , Stage ) )
				{
					PlayerQuestInGameCheckedClass.CLEAR_HARD	= true;
				}
				break;
			case enumStageLevel.HELL:
				star = SetGradeCount_HELL( perfectTime );
				svStage.Grade_HELL = Mathf.Max( svStage.Grade_HELL , star );

				if( (int)ZGBlockManager._stageType == (int)enumStageType.NORMAL && PlayerQuestInGameCheckedClass.Checked_Map1Stage1_2( Map , Stage ) )
				{
					PlayerQuestInGameCheckedClass.CLEAR_HELL	= true;
				}
				break;
			}

			// The level decides whether SetUI uses the NORMAL star row or the single star.
			SetUI( true , star,Level );
			PlayerQuestInGameCheckedClass.CLEAR_MAP( Map , Stage );
		} 

		else 
		{
        	// A defeat passes grade 0 and the default level, which the defeat branch of SetUI does
        	// not read.
        	SetUI (false,0);
		}


		// Activation has to come before StartCoroutine, which Unity refuses on an inactive object.
		NGUITools.SetActive (this.gameObject, true);

        // Saves after both outcomes; on a clear this stores the grade and the last-played point
        // set above.
        KZPlayerData.GetInstance().Save();

		// Stops coroutines still running on this component, such as a count-up or message flip
		// from an earlier opening, before the sound starts.
		StopAllCoroutines ();

        StartCoroutine( EffectSound( isClear ) );
	}

    /// <summary>
    /// Three stars within the stored perfect time, two within 1.5 times it, otherwise one. With a
    /// perfect time of 60 s, a 75 s run gets 2 stars and a 95 s run gets 1.
    /// </summary>
    int SetGradeCount_NORMAL(float perfectTIme)
	{
		if( ZGPlayer.player._playTime <= perfectTIme )
			return 3;
		else if( ZGPlayer.player._playTime <= perfectTIme + perfectTIme * 0.5f)
			return 2;
		else
			return 1;
	}
	/// <summary>
	/// HARD and HELL grade the same way: one star for finishing within the perfect time, none
	/// otherwise.
	/// </summary>
	int SetGradeCount_HARD(float perfectTIme)
	{
		if( ZGPlayer.player._playTime <= perfectTIme )
			return 1;
		else
			return 0;
	}
	int SetGradeCount_HELL(float perfectTIme)
	{
		if( ZGPlayer.player._playTime <= perfectTIme )
			return 1;
		else
			return 0;
	}

	/// <summary>
	/// Sets the popup look for either outcome. On a clear it also starts the star fades, the last
	/// of which begins the callback chain; level defaults to NORMAL for the defeat call.
	/// </summary>
	void SetUI (bool isClear,int gradeCnt,enumStageLevel level = enumStageLevel.NORMAL)
	{
		_messageSprite.spriteName 		                   = (isClear) ? _clearMessageSpriteName : _defeatMessageSpriteName;
		_nextButtonSprite.color 		                   = (isClear) ? Color.white : Color.gray;
		// On a defeat the next button is grayed and its collider turned off, so it can't be
		// pressed.
		_nextButtonCollider.enabled 	                   = (isClear) ? true : false;

		_isClear = isClear;

		for (int i = 0; i < _defeatOffObject.Length; i++) {
			NGUITools.SetActive (_defeatOffObject [i], isClear);
		}

		if (isClear) {
			_defeatClearObj.transform.localPosition = Vector3.up * 132;
			// The whole popup pops in from zero scale over 0.2 s.
			base.gameObject.transform.localScale = Vector3.zero;
			TweenScale t = TweenScale.Begin ( base.gameObject , 0.2f , Vector3.one );
			t.method = UITweener.Method.EaseIn;


			// All stars start hidden; only the slots for this level are shown again below.
			for (int i = 0; i < _starSprite.Length; i++) {
				NGUITools.SetActive (_starSprite [i].gameObject, false);
			}

			UISprite target = null;
			switch( level )
			{
			case enumStageLevel.NORMAL:
				// Every slot but the last is shown with its fill at alpha 0, and the first
				// gradeCnt fills fade in 0.2 s apart. With gradeCnt 2, fills 0 and 1 start at 0.6
				// s and 0.8 s, and the second carries the OnTimeEffect callback.
				for (int i = 0; i < _starSprite.Length-1; i++) {
					NGUITools.SetActive (_starSprite [i].gameObject, true);
					target = _starSprite[i].cachedTransform.GetChild(0).GetComponent<UISprite>();
					target.alpha = 0;
					if (i + 1 <= gradeCnt) 	OnTweenAlpha( target.gameObject , i * 0.2f+0.6f , 0.4f ,( i + 1 == gradeCnt )  ) ;
				}
				break;

			default:
				// For HARD and HELL the last slot's fill fades in whatever gradeCnt is and always
				// carries the callback, so the chain continues even at 0 stars.
				NGUITools.SetActive (_starSprite [_starSprite.Length-1].gameObject, true);
				target = _starSprite[_starSprite.Length-1].cachedTransform.GetChild(0).GetComponent<UISprite>();
				target.alpha = 0;
				OnTweenAlpha( target.gameObject , 0.6f , 0.4f , true ) ;
				break;
			}



			// The timer reads 00:00 until SetLabelTimer counts it up.
			_timerLabel_shadow.text = _timerLabel.text = "00:00";

			for (int i = 0; i < _ButtonList.Length; i++) 
                NGUITools.SetActive (_ButtonList [i].gameObject, false);

		} 

		else 
		{
			// Defeat: the panel starts far above and bounces down to y 45 over 0.8 s; no star or
			// timer chain runs.
			_defeatClearObj.transform.localPosition = Vector3.up * 1500;
			TweenPosition t = TweenPosition.Begin( _defeatClearObj , 0.8f , Vector3.up * 45);
			t.method = UITweener.Method.BounceIn;

			_timerLabel_shadow.text = _timerLabel.text = string.Empty;

			
			for (int i = 0; i < _ButtonList.Length; i++) 
                NGUITools.SetActive (_ButtonList [i].gameObject, true);
		}
	}

	/// <summary>
	/// Plays the outcome sound half a second after the popup opens.
	/// </summary>
	IEnumerator EffectSound( bool isClear )
	{
        yield return new WaitForSeconds( 0.5f );
		if( isClear ) 	ZGSoundMgr.PlaySound( "Clear" );
		else 			ZGSoundMgr.PlaySound( "Defeat" );
	}

    /// <summary>
    /// Fades obj to full alpha after delay. Only the tween marked isLast calls OnTimeEffect on this
    /// object when it finishes, so the timer starts once, after the last star.
    /// </summary>
    void OnTweenAlpha(GameObject obj, float delay, float duration, bool isLast)
	{
        TweenAlpha t = TweenAlpha.Begin(obj, duration, 1);
        t.delay = delay;
        t.method = UITweener.Method.EaseIn;

		if( isLast ) 
		{
			t.eventReceiver = gameObject;
			t.callWhenFinished = "OnTimeEffect";
		}
    }

    void OnTimeEffect()
    {
		StartCoroutine (SetLabelTimer());
    }
	
	/// <summary>
	/// Counts the timer label up at 0.02 s per step: seconds first from 00, then minutes with the
	/// seconds held. For a play time of 125.7 s, min is 2 and sec is 5; the label shows 00:00 to
	/// 00:04, then 00:05 and 01:05. The buzzer plays during the count and is stopped after the
	/// reward step has been started.
	/// </summary>
	IEnumerator SetLabelTimer()
	{
		yield return null;
		
		int min = (int)(ZGPlayer.player._playTime / 60);
		int sec = (int)(ZGPlayer.player._playTime % 60);

		int check_sec = 0;
		int check_min = 0;

        ZGSoundMgr.PlaySound("Buzzer");
		while( check_sec != sec || check_min != min )
		{
			if( check_sec != sec)
				_timerLabel_shadow.text = _timerLabel.text = string.Format( "00:{0}" , (check_sec++).ToString("D2"));					
			else if( check_min != min )
                _timerLabel_shadow.text = _timerLabel.text = string.Format("{0}:{1}", (check_min++).ToString("D2"), sec.ToString( "D2" ) );					
			
			yield return new WaitForSeconds( 0.02f );
		}

		// Sets the exact final text, because the loop exits before showing the last value (02:05
		// in the example above).
		_timerLabel_shadow.text = _timerLabel.text = string.Format("{0}:{1}", min.ToString( "D2" ) , sec.ToString( "D2" ) );		

		OnItem (); 

        ZGSoundMgr.StopSound("Buzzer");
	}

    void OnItem()
    {
        StartCoroutine(SetClearImageChange());
    }

    /// <summary>
    /// Flips the clear message. Its x scale shrinks to zero at a speed that grows by spd * 0.01 per
    /// frame up to spd (0.08 per frame with spd 8), the sprite is swapped, and the scale then lerps
    /// back to one, snapping to one at 0.9. Only after this do rewards roll, the buttons appear and
    /// the unlock check run.
    /// </summary>
    IEnumerator SetClearImageChange()
	{
		yield return null;

        Vector3 to = Vector3.zero;
        float acc = 0;

        while (_messageSprite.cachedTransform.localScale.x > 0)
        {
            to = _messageSprite.cachedTransform.localScale;
            to.x -= Time.deltaTime * acc;
            acc += spd * 0.01f;
            if (acc > spd) acc = spd;

            _messageSprite.cachedTransform.localScale = to;
            if (_messageSprite.cachedTransform.localScale.x <= 0.01f) _messageSprite.cachedTransform.localScale = to;

            yield return null;
        }

        _messageSprite.spriteName = "clearEmptyImage";

        yield return null;

        while (_messageSprite.cachedTransform.localScale.x < 1)
        {
            _messageSprite.cachedTransform.localScale = Vector3.Lerp(_messageSprite.cachedTransform.localScale, Vector3.one, Time.deltaTime * spd);
            if (_messageSprite.cachedTransform.localScale.x >= 0.9f) _messageSprite.cachedTransform.localScale = Vector3.one;

            yield return null;
        }

        yield return null;

        // NORMAL passes its star grade to the reward roll; HARD passes 4 and HELL passes 5 in the
        // same argument.
        if (Level == enumStageLevel.NORMAL)
            _clearItemUI.Init(Map, Stage, star);
        else
            _clearItemUI.Init(Map, Stage, Level == enumStageLevel.HARD ? 4 : 5);

        OnButton();

        // The level-up sound and the unlock popup run only when KZItemUnlock reports an unlock.
        if (KZItemUnlock._instance.CheckItemUnlock())
        {
            ZGSoundMgr.PlaySound("levelup");
            KZItemUnlock.Show_ItemUnlock();
        }
    }

    /// <summary>
    /// Shows the result buttons, then hides the next button's parent for any level other than
    /// NORMAL and on stage 10 of even-numbered maps.
    /// </summary>
    void OnButton()
    {
        for (int i = 0; i < _ButtonList.Length; i++)
            NGUITools.SetActive(_ButtonList[i].gameObject, true);

        enumStageLevel _level = (enumStageLevel)KZPlayerData.GetInstance().PlayerCharacter.CurrentStageLevel;

        if (_level != enumStageLevel.NORMAL)
        {
            _nextButtonSprite.cachedTransform.parent.gameObject.SetActive(false);
            return;
        }

        if (KZPlayerData.GetInstance().PlayerCharacter.CurrentMap % 2 == 0 && KZPlayerData.GetInstance().PlayerCharacter.CurrentStage == 10)
        {
            _nextButtonSprite.cachedTransform.parent.gameObject.SetActive(false);
            return;
        }
    }

    /// <summary>
    /// Goes back to the lobby unless this clear has an exit cartoon for the current map and stage,
    /// in which case the cartoon plays instead; a defeat always goes straight to the lobby. The
    /// cover is shown either way.
    /// </summary>
    public void Clk_Lobby()
	{
		int map     = KZPlayerData.GetInstance().PlayerCharacter.CurrentMap;
		int stage   = KZPlayerData.GetInstance().PlayerCharacter.CurrentStage;
		bool isCartoon = KZCartoon.IsCartoon_Out(map,stage);
		if( isCartoon && _isClear == true)
		{
            KZCartoon.CartoonPlay(map, stage);
		}
		else
		{
			KZLoading.LoadLevel("Lobby", null, 1);
            ZGSoundMgr.ChangeBGMSound("bgm_main");
        }
		ZGUIManager._instance.OnCover(true);
    }

    /// <summary>
    /// Reloads the play scene for whatever map and stage are current, which is how Clk_Next starts
    /// the stage it has just advanced to.
    /// </summary>
    public void Clk_RePlay()
	{

		KZLoading.LoadLevel("PlayScene", null, 1);
        NGUITools.SetActive(gameObject, false);
		ZGUIManager._instance.OnCover(true);
    }

    /// <summary>
    /// Advances the current point: to stage 1 of the next map when BOSS_MAP is set, otherwise to
    /// the next stage. The change stays in the player data whether an entry cartoon plays or the
    /// play scene reloads.
    /// </summary>
    public void Clk_Next()
    {
        if (ZGBlockManager.BOSS_MAP == true )
        {
            KZPlayerData.GetInstance().PlayerCharacter.CurrentMap++;
            KZPlayerData.GetInstance().PlayerCharacter.CurrentStage = 1;
        }
        else
        {
            KZPlayerData.GetInstance().PlayerCharacter.CurrentStage++;
        }

		bool isCartoon = KZCartoon.IsCartoon_In(
            KZPlayerData.GetInstance().PlayerCharacter.CurrentMap,
            KZPlayerData.GetInstance().PlayerCharacter.CurrentStage);
        if (isCartoon && _isClear == true)
        {
            KZCartoon.CartoonPlay (KZPlayerData.GetInstance ()
                .PlayerCharacter.CurrentMap, KZPlayerData.GetInstance ().PlayerCharacter.CurrentStage);
            ZGUIManager._instance.OnCover(true);
        }
		else
		{
			Clk_RePlay();
		}
    }

    public void Clk_AD()
    {
    }
}

/// <summary>
/// Reward slots in the clear popup. The parameterless Init has to run first: it empties the list
/// and caches _gridTRS, which the reward roll appends to and instantiates into.
/// </summary>
[System.Serializable]
public class KZClearItemData
{
	public UIGrid _grid;
	Transform _gridTRS;

	private List<tagKZRewardData> _rewardDataList = new List<tagKZRewardData>();

	public void Init()
	{
		_rewardDataList.Clear ();

		_gridTRS = _grid != null ? _grid.transform : null;

		if (_gridTRS != null)
        {
			// Destroy is deferred to the end of the frame, so indexing up to childCount here still
			// reaches every child.
			for (int i = 0; i < _gridTRS.childCount; i++) 
            {
				GameObject.Destroy (_gridTRS.GetChild (i).gameObject);
			}
		}
	}

    /// <summary>
    /// Rolls each reward entry independently and adds the winners to the list, then creates one
    /// slot per winner and grants its count to the player.
    /// </summary>
    public void Init( int map , int stage ,  int star)
	{
        tagKZRewardData[] RewardData = ZGDataContainer.GetRewardData(map, stage);
        if( RewardData != null )
        {
            for( int i = 0 ; i < RewardData.Length ; i++)
            {
                // Random.Range with ints excludes the max, giving 0 to 99; a _rate of 0.25 passes
                // on 0 to 24, a 25% chance, and a rate of 1 always passes.
                if( UnityEngine.Random.Range(0,100) < RewardData[i]._rate * 100)
                {
                    _rewardDataList.Add( RewardData[i] ); 
                }
            }
        }

        Transform prefab = ZGDataContainer.GetPrefab("ClearItemSlot");
		for(int i = 0 ; i < _rewardDataList.Count ; i++)
        {
			KZClearPopupItemSlot s = KZUTIL.Instantiate<KZClearPopupItemSlot>(prefab , _gridTRS);

			int count = 0;
			// A non-EXP reward gets a random count from 1 to its star value inclusive, hence the +
			// 1; with a value of 3 it gives 1, 2 or 3. EXP gets the star value exactly.
			if( _rewardDataList[i]._type != enumKZSellType.EXP )
			{
				count = UnityEngine.Random.Range( 1 , _rewardDataList[i].GetValueToStar( star ) + 1 );
			}
            else
            {
                count = _rewardDataList[i].GetValueToStar(star);
            }

            // The reward is granted only when a slot was created for it.
            if (s != null)
            {
                s.Init(_rewardDataList[i]._type.ToString(), count);
                KZPlayerData.GetInstance().TakeIngredient(_rewardDataList[i]._type, count);
            }
        }
		_grid.Reposition ();
		// Saves the granted rewards.
		KZPlayerData.GetInstance().Save();
	}
}
