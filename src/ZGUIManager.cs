/*
 * Central in-game UI controller, reached through the static _instance set in Awake. Start hides
 * the boss skill video, removes the cover after half a second and starts the tutorial when one is
 * active. On qualifying stages it then starts the Time or Invisi mode tutorial. Option and resume
 * handling toggle the _closeMenuList objects and Time.timeScale. The eat-mode and water-mode
 * panels are created from prefabs on first use and reused afterwards.
 */
using UnityEngine;
using System.Collections;


public class ZGUIManager : MonoBehaviour 
{
	public static ZGUIManager		_instance		=	null;
	private KZEatMode 				_eatModeUI		=	null;
	private KZWaterModeUI 			_waterModeUI		=	null;

	public KZClearDefeat 	_clearDefeatpopup;
	public GameObject 		_pauseObject;
	public GameObject[]		_closeMenuList;

	public Transform		_touchUI;
	public KZHourglassProcess	_hourglassProc;
	public KZActionStageClass  	_stageAction;

	public Transform	_eatModeParentUI;
	public Camera		_UIcamera;


	public KZBossRangSkillVidio _bossSkillVidio;

	public GameObject _coverObject;

	public KZTutorialPlay	_tutorialPlay;

	public KZFeverUI _feverUI;
	public KZBossCountDownTimer _zigzagBossCountDownTimer;

	 
	void Awake()
	{
		_instance = this;
	}

	IEnumerator Start()
	{		
		_bossSkillVidio.OnVidio(false, string.Empty);
		yield return new WaitForSeconds(0.5f);
		
		OnCover(false);

		if(KZTutorialPlay.IsTutorial)
		{
			_tutorialPlay.TutorialStart();
		}

		yield return null;
		
		// && binds before ||, so this holds on stage 5 of map 1 or on any stage of map 2.
		if(KZPlayerData.GetInstance().PlayerCharacter.CurrentStage == 5 && KZPlayerData.GetInstance().PlayerCharacter.CurrentMap == 1 ||
		   KZPlayerData.GetInstance().PlayerCharacter.CurrentMap ==2)
		{
			if(ZGBlockManager._stageType == STAGE_TYPE.Time)
			{
				KZTutorialPlay.TimeAttackMode(this);
			}else if(ZGBlockManager._stageType == STAGE_TYPE.Invisi)
			{
				KZTutorialPlay.InvisiMode(this);
			}
		}
	}

	public void OnCover(bool isActive)
	{
		_coverObject.SetActive(isActive);
	}

	void OnApplicationPause ()
	{
		KZPause.Clk_Pause();
	}

	/// <summary>
	/// Like the other static methods here, this assumes the manager has already woken.
	/// </summary>
	public static void OnOpenEndPopup(bool isClear)
	{
		_instance.DynamicOnOffObject(false);
		_instance._clearDefeatpopup.OpenEndPopup(isClear);
	}

	public void Clk_Option()
	{
		DynamicOnOffObject(false);
		KZPopup.OpenOption(CloseOption);
		
		// Freezes scaled time while the option popup is open. Clk_Resume sets it back to 1.
		Time.timeScale = 0f;
		// Pushes the popup's close method onto KZEscapeClass.
		KZEscapeClass.Push(KZPopup.Instance.Clk_CloseOption);
	}

	void CloseOption()
	{	
		DynamicOnOffObject(true);
	}
	
	public void Clk_Pause()
	{
		KZPause.Clk_Pause();
	}

	public void Clk_Resume()
	{
		_pauseObject.SetActive(false);		
		DynamicOnOffObject(true);
		
		Time.timeScale = 1f;
	}

	public void DynamicOnOffObject(bool active)
	{
		for(int i = 0; i < _closeMenuList.Length; i++)
		{
			_closeMenuList[i].gameObject.SetActive(active);
		}
	}

	public void OnEatModeUI(bool isOpen, KZBossMonster slimeKing)
	{
		if(_eatModeUI == null)
		{
			Transform prefab = ZGDataContainer.GetPrefab("EatModeUI");
			if(prefab != null)
			{
				// Created once and kept. If the prefab is missing, each later call tries again.
				_eatModeUI = KZUTIL.Instantiate<KZEatMode>(prefab, _eatModeParentUI);
			}
		}

		if(_eatModeUI != null)
		{
			_eatModeUI._linkBoss = slimeKing;
			_eatModeUI.gameObject.SetActive(isOpen);
		}
		
	}

	public void OnWaterModeUI(bool isOpen, KZWaterDropScript waterDropScript)
	{
		if(_waterModeUI == null)
		{
			Transform prefab = ZGDataContainer.GetPrefab("WaterModeUI");
			if(prefab != null)
			{
				_waterModeUI = KZUTIL.Instantiate<KZWaterModeUI>(prefab, _eatModeParentUI);
			}
		}
		if(_waterModeUI != null)
		{
			// Init reactivates the panel and restarts its countdown coroutine on every call.
			_waterModeUI.Init(waterDropScript);
		}
	}


	public static void OnBossSkillVidio(string trigger)
	{
		 _instance._bossSkillVidio.OnVidio(true, trigger);
	}

	public static void OnBossCountDownTimer(bool isOpen)
	{
		if(isOpen)
			_instance._zigzagBossCountDownTimer.OnOpen(ZGPlayer.player.cachedTransform);
		else
			_instance._zigzagBossCountDownTimer.OnClose();
			
	}
}
