/*
 * Drives the character-select panel. Init closes it. Start reloads the player data and shows the
 * back button only once a character has been chosen, telling KZPause whether the lobby type is
 * NONE or CHARACTER. It then resets the front and back transforms, fills the localized labels and
 * writes each character's level, last stage and last login. End removes all UI effects.
 */
using UnityEngine;

[System.Serializable]
public class KZLobby_Character : KZLobby_Base {

	public UILabel  titleLabel;

	public Transform backButton;
	public Transform[] characterFront;
	public Transform[] characterBack;

	public UILabel  zigInfo;
	public UILabel  zagInfo;

	public UILabel zigSelectOk;
	public UILabel zagSelectOk;

	public UILabel zigLevel;
	public UILabel zigStageLabel;
	public UILabel zigStage;
	public UILabel zigPlayTimeLabel;
	public UILabel zigPlayTime;
	public UILabel zagLevel;
	public UILabel zagStageLabel;
	public UILabel zagStage;
	public UILabel zagPlayTimeLabel;
	public UILabel zagPlayTime;

	public override void Init() {
		// Close deactivates the panel objects and also calls End.
		Close();
	}

	public override void Start() {

		GetPlayerData();

		// PlayerPrefs.GetString returns an empty string when the key is absent, so a player who
		// has never chosen a character takes the first branch.
		string selected = PlayerPrefs.GetString( "CharacterSelected" );

		// With no saved selection, the back button is hidden and KZPause is told NONE rather than
		// CHARACTER.
		if( string.IsNullOrEmpty( selected ) ) { 
			backButton.gameObject.SetActive( false );
			KZPause._instance.CallBackProcess( LOBBY_TYPE.NONE );
		}
		else {
			backButton.gameObject.SetActive( true );
			KZPause._instance.CallBackProcess( LOBBY_TYPE.CHARACTER );
		}

		for( int i = 0; i < characterFront.Length; i++) {
			characterFront[i].gameObject.SetActive(true);
		}

		for( int i = 0; i < characterBack.Length; i++) {
			characterBack[i].gameObject.SetActive(false);
		}

		titleLabel.text = ZGLocalize.Text( "ID_CHARACTER_SELECT");

		zigStageLabel.text = ZGLocalize.Text( "ID_STAGE");
		zigPlayTimeLabel.text = ZGLocalize.Text( "ID_LAST_PLAY_TIME");
		zagStageLabel.text = ZGLocalize.Text( "ID_STAGE");
		zagPlayTimeLabel.text = ZGLocalize.Text( "ID_LAST_PLAY_TIME");

		zigInfo.text = ZGLocalize.Text( "ID_ZIG_INFO");
		zagInfo.text = ZGLocalize.Text( "ID_ZAG_INFO");
		zigSelectOk.text = ZGLocalize.Text("ID_SELECT");
		zagSelectOk.text = ZGLocalize.Text("ID_SELECT");

		// item Data
		if (_playerData != null) {
			KZSvCharacter zigChar = _playerData.GetCharacter(enumKZCHARACTER.ZIG);
			KZSvCharacter zagChar = _playerData.GetCharacter(enumKZCHARACTER.ZAG);

			// Both characters go into one array so a single loop fills both sets of labels; the
			// reference check below picks the zig or zag labels.
			KZSvCharacter[] chars = new KZSvCharacter[2];
			chars[0] = zigChar; chars[1] = zagChar;

			for(int i=0; i<chars.Length; i++) {
				KZSvStat stat = chars[i].GetStat();

				if (stat != null) {
					// TUTORIAL_PLAY defaults to "N". Unless it is "Y", map and stage stay empty
					// and the stage label reads only "-". With "Y", LastMap 3 and LastStage 12, it
					// reads "3-12".
					string tuto = PlayerPrefs.GetString( "TUTORIAL_PLAY", "N");

					string lastMap = string.Empty;
					string lastStage = string.Empty;
					if( tuto == "Y") {
						lastMap = chars[i].LastMap.ToString();
						lastStage = chars[i].LastStage.ToString();
					}

					if( chars[i] == zigChar ) {
						zigLevel.text = stat.LEVEL.ToString();
						zigStage.text = lastMap +"-"+ lastStage;
						zigPlayTime.text = chars[i].LastLogin;
					}
					else {
						zagLevel.text = stat.LEVEL.ToString();
						zagStage.text = lastMap +"-"+ lastStage;
						zagPlayTime.text = chars[i].LastLogin;
					}
				}
			}
		}
	}

	/// <summary>
	/// Runs from Close and clears every effect that KZUIEffect created while the panel was open.
	/// </summary>
	public override void End() {

		KZUIEffect.instance.AllEffectDestroy();
	}
}
