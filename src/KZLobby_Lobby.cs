/*
 * Drives the main lobby panel. Start sets isActive, starts the free-coin timer and reloads player
 * data. It then picks the character sprite, name and talk-box text from the character type and
 * progress, and fills the button labels. CheckAchievement counts unclaimed daily and weekly quests
 * and achievements, updates their markers and shows the popup. The upgrade mark depends on the
 * unlock lists, and the coupon button on the last map and stage. End clears isActive and removes
 * effects.
 */
using UnityEngine;

[System.Serializable]
public class KZLobby_Lobby : KZLobby_Base {

	/// <summary>
	/// Static flag that is true from Start until End, readable without a reference to the panel.
	/// </summary>
	public static bool isActive = false;

	public UISprite characterUI;
	public UILabel  characterLabel;
	public UILabel  talkBoxLabel;

	public UILabel  charBtLabel;
	public UILabel  upgBtLabel;
	public UILabel  shopBtLabel;
	public UILabel  achiBtLabel;
	public UILabel  startBtLabel;

	public UILabel  missionLabel;
	public UISprite mission;
	/// <summary>
	/// Reset on every CheckAchievement call; it counts only the quests newly flagged for the popup
	/// during that call.
	/// </summary>
	public int  missionClearCnt;

	public UISprite upgMark;
	public UISprite achieveMark;
	public int  achieveClearCnt;

	public UISprite freeCoin;
	public UILabel  freeCoinTime;

	public UILabel tuto2Label;
	public UILabel tuto7Label;

	public UISprite couponButton;

	public override void Init() {
		Close();
	}

	public override void Start() {

		KZPause._instance.CallBackProcess( LOBBY_TYPE.LOBBY );

		isActive = true;

		KZFreeCoinTime._instance.StartTimer(freeCoin.transform , freeCoinTime.transform);
		// When the remaining free-coin time is zero or less, the free-coin effect is shown
		// straight away.
		if(KZFreeCoinTime.time <= 0)
			KZUIEffect.instance.FreeCoinTime( freeCoin.transform,true );

		// Must come before TalkBoxNum and the coupon check, because both read _character.
		GetPlayerData();
		if (_playerData != null) {

			if( _playerData.PlayerCharacterType == enumKZCHARACTER.ZIG )
			{
				characterUI.spriteName = "lobby_zig";
				characterLabel.text = ZGLocalize.Text( "ID_ZIG_NAME");
				// The key is built by appending a suffix: map 3, stage 12 gives "4" and the key
				// "ID_ZIG_TALKBOX4", while map 1, stage 5 gives "" and the key "ID_ZIG_TALKBOX".
				talkBoxLabel.text = ZGLocalize.Text( "ID_ZIG_TALKBOX" + TalkBoxNum() );
			}
			else
			{
				characterUI.spriteName = "lobby_zag";              
				characterLabel.text = ZGLocalize.Text( "ID_ZAG_NAME");   
				talkBoxLabel.text = ZGLocalize.Text( "ID_ZAG_TALKBOX" + TalkBoxNum() );
			}
		}

		charBtLabel.text = ZGLocalize.Text( "ID_CHARACTER");
		upgBtLabel.text = ZGLocalize.Text( "ID_UPGRADE");
		shopBtLabel.text = ZGLocalize.Text( "ID_SHOP");
		achiBtLabel.text = ZGLocalize.Text( "ID_ACHIVE");
		startBtLabel.text = ZGLocalize.Text( "ID_GAME_START");
		missionLabel.text = ZGLocalize.Text( "ID_MISSION");

		tuto2Label.text = ZGLocalize.Text( "ID_UPGRADE");
		tuto7Label.text = ZGLocalize.Text( "ID_GAME_START");

		CheckAchievement();

		// The upgrade mark is shown when any of the four unlock lists has at least one entry.
		if( (KZItemUnlock._instance._UnlockList_WP.Count > 0) 
		   || (KZItemUnlock._instance._UnlockList_HM.Count > 0) 
		   || (KZItemUnlock._instance._UnlockList_AM.Count > 0) 
		   || (KZItemUnlock._instance._UnlockList_AT.Count > 0) )
			upgMark.gameObject.SetActive(true);
		else
			upgMark.gameObject.SetActive(false);
		
		
		// Both limits must hold: progress 22-10 shows the coupon button, while 22-9 or 21-20 hides
		// it.
		if( _character.LastMap >= 22 && _character.LastStage >= 10)
			couponButton.gameObject.SetActive( true );
		else
			couponButton.gameObject.SetActive( false );
		
	}

	/// <summary>
	/// Odd maps split at stage 10, so stages 1 to 10 and 11 to 20 get different suffixes, while
	/// each even map has one suffix. Suffixes rise through map 22. Any map or stage not listed
	/// gives an empty string, the same as map 1, stages 1 to 10.
	/// </summary>
	private string TalkBoxNum () {
		string talkNum = string.Empty;
		
		int map = _character.LastMap;
		int stg = _character.LastStage;
		
		switch( map ){
			
		case 1:
			if( stg > 0 && stg <= 10 ) { talkNum = string.Empty; }
			else if( stg > 10 && stg <= 20 ) { talkNum = "1";}
			break;
			
		case 2:
			talkNum = "2";
			break;
			
		case 3:
			if( stg > 0 && stg <= 10 ) { talkNum = "3"; }
			else if( stg > 10 && stg <= 20 ) { talkNum = "4";}
			break;
			
		case 4:
			talkNum = "5";
			break;
			
		case 5:
			if( stg > 0 && stg <= 10 ) { talkNum = "6"; }
			else if( stg > 10 && stg <= 20 ) { talkNum = "7";}
			break;
			
		case 6:
			talkNum = "8";
			break;
			
		case 7:
			if( stg > 0 && stg <= 10 ) { talkNum = "9"; }
			else if( stg > 10 && stg <= 20 ) { talkNum = "10"; }
			break;
			
		case 8:
			talkNum = "11";
			break;
			
		case 9:
			if( stg > 0 && stg <= 10 ) { talkNum = "12"; }
			else if( stg > 10 && stg <= 20 ) { talkNum = "13";}
			break;
			
		case 10:
			talkNum = "14";
			break;
			
		case 11:
			if( stg > 0 && stg <= 10 ) { talkNum = "15"; }
			else if( stg > 10 && stg <= 20 ) { talkNum = "16";}
			break;
			
		case 12:
			talkNum = "17";
			break;
			
		case 13:
			if( stg > 0 && stg <= 10 ) { talkNum = "18"; }
			else if( stg > 10 && stg <= 20 ) { talkNum = "19"; }
			break;
			
		case 14:
			talkNum = "20";
			break;
			
		case 15:
			if( stg > 0 && stg <= 10 ) { talkNum = "21"; }
			else if( stg > 10 && stg <= 20 ) { talkNum = "22"; }
			break;
			
		case 16:
			talkNum = "23";
			break;
			
		case 17:
			if( stg > 0 && stg <= 10 ) { talkNum = "24"; }
			else if( stg > 10 && stg <= 20 ) { talkNum = "25"; }
			break;
			
		case 18:
			talkNum = "26";
			break;
			
		case 19:
			if( stg > 0 && stg <= 10 ) { talkNum = "27"; }
			else if( stg > 10 && stg <= 20 ) { talkNum = "28";}
			break;
			
		case 20:
			talkNum = "29";
			break;
			
		case 21:
			if( stg > 0 && stg <= 10 ) { talkNum = "30"; }
			else if( stg > 10 && stg <= 20 ) { talkNum = "31"; }
			break;
			
		case 22:
			talkNum = "32";
			break;
		}
		
		return talkNum;
	}
	
	/// <summary>
	/// A quest counts as a mission when it is cleared but not yet received. Setting isPopup marks
	/// it as announced, so a later call will not count it as new again, although it still keeps the
	/// mission marker on.
	/// </summary>
	public void CheckAchievement() {
		bool mission = false;
		bool achieve = false;
		bool newMission = false;
		bool newAchieve = false;
		missionClearCnt = 0;
		achieveClearCnt = 0;
		
		for (int i=0; i<_character._dquestList.Length; i++) {
			
			if ( _character._dquestList[i].isClear && !_character._dquestList[i].isReceive) {
				mission = true;
				if(!_character._dquestList[i].isPopup)
				{
					_character._dquestList[i].isPopup = true;
					missionClearCnt++;
					newMission = true;
				}
			}
		}
		
		for (int i=0; i<_character._wquestList.Length; i++) {
			if (_character._wquestList[i].isClear && !_character._wquestList[i].isReceive) {
				mission = true;
				if(!_character._wquestList[i].isPopup)
				{
					_character._wquestList[i].isPopup = true;
					missionClearCnt++;
					newMission = true;
				}
			}
		}
		
		for (int i=0; i<_character._achieveList.Length; i++) {
			
			if (_character._achieveList[i] != null) {
				string code = _character._achieveList[i].data.CODE;
				
				KZSvAchievement ach = _character.GetAchieve (code);
				
				// An achievement has unclaimed steps when ClearStep is higher than ReceiveStep.
				int clear = ach.ClearStep(code);
				int receive = ach.ReceiveStep;
				
				if (clear > receive) {
					achieve = true;
					// isPopup is a step counter that moves forward by one per call. With clear 3
					// and isPopup 1, it becomes 2 and is counted once; the next call moves it to
					// 3.
					if(ach.isPopup < clear)
					{
						ach.isPopup += 1;
						achieveClearCnt++;
						newAchieve = true;
					}
				}
			}
		}
		
		// The mission effect is switched off as well as on, so it follows the current quest state
		// on every call.
		if( mission )
			KZUIEffect.instance.MissionClear(this.mission.transform,true);
		else
			KZUIEffect.instance.MissionClear(this.mission.transform,false);
		
		if (achieve)
			achieveMark.gameObject.SetActive(true);
		else
			achieveMark.gameObject.SetActive(false);
		
		// The popup receives both flags and both counts from this call.
		KZAchievementPopUp._instance.Show_Ach_PopUp(newMission,newAchieve,missionClearCnt,achieveClearCnt);
	}

	public override void End() {
		// Cleared before the effects are destroyed, so isActive is false once the panel closes.
		isActive = false;

		KZUIEffect.instance.AllEffectDestroy();
	}
}
