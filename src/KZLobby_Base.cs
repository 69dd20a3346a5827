/*
 * Defines the shared behaviour of the lobby panels. Open turns on every object in _openObject and
 * then calls the subclass Start, and Close turns them off and calls End. GetPlayerData caches the
 * lobby component and the player data in static fields, then reloads the current character's stat
 * and equipped items into the instance fields. If the weapon, helmet or armor slot has no code, a
 * default item is equipped and marked as bought. The static fields are shared by every panel,
 * while the item fields belong to each panel instance.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public abstract class KZLobby_Base {
	/// <summary>
	/// Objects shown by Open and hidden by Close; null entries are skipped.
	/// </summary>
	public List<GameObject> _openObject;

	private bool _init;

	[HideInInspector]
	public static KZLobby kzlobby = null;

	[HideInInspector]
	public static KZPlayerData _playerData;
	/// <summary>
	/// Static and overwritten on every GetPlayerData call, so all panels see the character loaded
	/// by the latest call.
	/// </summary>
	[HideInInspector]
	public static KZSvCharacter _character;
	[HideInInspector]
	public KZSvStat _stat;
	[HideInInspector]
	public KZSvMap _map;
	[HideInInspector]
	public KZSvStage _stage;
	[HideInInspector]
	public KZSvItem _weapon;
	[HideInInspector]
	public KZSvItem _helmet;
	[HideInInspector]
	public KZSvItem _armor;
	[HideInInspector]
	public KZSvItem _artifact1;
	[HideInInspector]
	public KZSvItem _artifact2;
	[HideInInspector]
	public KZSvItem _potion;
	[HideInInspector]
	public ZGExcelData_Item _weaponDBData;
	[HideInInspector]
	public ZGExcelData_Item _helmetDBData;
	[HideInInspector]
	public ZGExcelData_Item _armorDBData;
	[HideInInspector]
	public ZGExcelData_Item _artifact1DBData;
	[HideInInspector]
	public ZGExcelData_Item _artifact2DBData;

	public abstract void Init();
	public abstract void Start();
	public abstract void End();

	/// <summary>
	/// The objects are activated before Start runs, so subclass setup in Start works on objects
	/// that are already active.
	/// </summary>
	public void Open() {
		for( int i = 0; i < _openObject.Count; i++) {
			if( _openObject[i] != null) {
				_openObject[i].SetActive(true);
			}
		}

		Start();
	}

	public void Close() {
		for( int i = 0; i < _openObject.Count; i++) {
			if( _openObject[i] != null) {
				_openObject[i].SetActive(false);
			}
		}

		End();
	}

	/// <summary>
	/// Must run before any item or stat field is read; the subclasses call it at the start of their
	/// Start.
	/// </summary>
	public void GetPlayerData() {
		if (kzlobby == null) {
			kzlobby = GameObject.Find ("UI Root").GetComponent<KZLobby> ();
		}

		if (_playerData == null) {
			_playerData = KZPlayerData.GetInstance();
		}

		GetCharacter();
	}

	private void GetCharacter() {
		_character = _playerData.PlayerCharacter;

		// item Data
		if (_character != null) {
			_character.SetLastLogin();

			_stat = _character.GetStat();
			_weapon = _character.GetItem(enumKZItemType.WEAPON);
			_helmet = _character.GetItem(enumKZItemType.HELMET);
			_armor = _character.GetItem(enumKZItemType.ARMOR);
			_artifact1 = _character.GetItem(enumKZItemType.ARTIFACT1);
			_artifact2 = _character.GetItem(enumKZItemType.ARTIFACT2);
			_potion = _character.GetItem(enumKZItemType.POTION);
			
			// An empty weapon code means no weapon is equipped, so the default for the character
			// type is set; only ZIG and ZAG have a default here.
			if( string.IsNullOrEmpty( _weapon.Code))
			{
				if( _playerData.PlayerCharacterType == enumKZCHARACTER.ZIG)
				{
					_weapon = _character.SetCurrentWeapon( "W001");
				}
				else if( _playerData.PlayerCharacterType == enumKZCHARACTER.ZAG)
				{
					_weapon = _character.SetCurrentWeapon( "S001");
				}
				_weapon.isBuy = true;
			}
			
			if( string.IsNullOrEmpty( _helmet.Code))
			{
				_helmet = _character.SetCurrentHelmet( "H001");
				_helmet.isBuy = true;
			}
			
			if( string.IsNullOrEmpty( _armor.Code))
			{
				_armor = _character.SetCurrentArmor( "P001");
				_armor.isBuy = true;
			}
			
			// DBData is copied only after the defaults are applied, so it matches the items
			// actually equipped; the potion has no DBData field.
			_weaponDBData = _weapon.DBData;
			_helmetDBData = _helmet.DBData;
			_armorDBData = _armor.DBData;
			_artifact1DBData = _artifact1.DBData;
			_artifact2DBData = _artifact2.DBData;
		}		
	}
}
