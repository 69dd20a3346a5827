/*
 * Runs the lobby scene as one MonoBehaviour that other objects reach through the static instance.
 * It opens and closes the lobby panels, handles their button clicks, and applies purchases,
 * upgrades and rewards to the shared player data. TopBarUpdate caches the current character and
 * its equipment in fields that later handlers read, including Clk_FreeCoin, the inventory buys and
 * the STAR price check. Prices go through CheckCapital, which deducts the cost or shows a shortage
 * popup, before SetShopData or SetInvenData grant anything. Tutorial mode, read from
 * KZTutorialLobby, adds tutorial popups and in places skips saving.
 */
using UnityEngine;
using System.Collections;

public class KZLobby : MonoBehaviour
{

	/**
	* UI
	* */
	#region UI Controller
	public KZLobby_TopBar _topBar;
	public KZLobby_Lobby _lobbyUI;
	public KZLobby_Character _characterUI;
	public KZLobby_Upgrade _upgradeUI;
	public KZLobby_Shop _shopUI;
	public KZLobby_DarkShop _darkShopUI;
	public KZLobby_Achievement _achiveUI;
	public KZPopUp _popUpUI;
	public KZInventory _inventory;
	public KZLobby_Map _mapUI;
	public KZLobby_Coupon _couponUI;
	#endregion

	/// <summary>
	/// Grid whose KZShopGrid component supplies the shop item array in GetShopItem; BuyShopItem
	/// does nothing while it is null.
	/// </summary>
	public Transform shopGrid;
	/// <summary>
	/// BuyDarkShopItem does nothing while this is null, although it reads its item data from
	/// KZDarkShopGrid._darkShopList, not from this transform.
	/// </summary>
	public Transform darkShopGrid;

	/// <summary>
	/// Set in Awake, so other objects can use it from their own Start, which Unity runs after every
	/// Awake in the scene.
	/// </summary>
	public static KZLobby instance;

	/// <summary>
	/// Equipment slot the inventory is currently open for; the Clk_Change* handlers set it and
	/// Inven_BuyItem and Inven_EquipItem use it to pick the item list, while Clk_CloseInven puts it
	/// back to NONE.
	/// </summary>
	public enumKZItemType _invenType = enumKZItemType.NONE;
	/// <summary>
	/// Filled once in Start by GetShopItem and stays null when shopGrid is null.
	/// </summary>
	private ShopItem[] shopItem;


	/**
	* DATA
	* */
	#region DATA
	private KZPlayerData _playerData;
	/// <summary>
	/// Filled by TopBarUpdate; handlers that read it before TopBarUpdate has run see null.
	/// </summary>
	private KZSvCharacter _character;
	private KZSvStat _stat;
	private KZSvItem _weapon;
	private KZSvItem _helmet;
	private KZSvItem _armor;
	private KZSvItem _artifact1;
	private KZSvItem _artifact2;
	private KZSvItem _potion;

	/// <summary>
	/// List chosen by the last Inven_BuyItem or Inven_EquipItem call; it keeps that value between
	/// calls.
	/// </summary>
	private KZSvItem[] _invenList;
	
	/// <summary>
	/// Shop entry of the last cash purchase request, kept until PurchaseComplete grants its
	/// contents.
	/// </summary>
	private ShopItem _shopSaveItem;


	#endregion
	//EffectTest
	private Transform rewordPrefab;
	private Transform rewordPrefabParent;
	/// <summary>
	/// Replaced by Clk_Select_Tween with the TweenScale components of the clicked object, so its
	/// starting length of 2 does not limit anything.
	/// </summary>
	private TweenScale[] tweenScale = new TweenScale[2];


	/// <summary>
	/// Clk_CloseInven reads these four flags to decide which KZItemUnlock lists to clear; it never
	/// resets the flags.
	/// </summary>
	public bool isUnlockShow_WP;
	public bool isUnlockShow_HM;
	public bool isUnlockShow_AM;
	public bool isUnlockShow_AT;

	void Awake()
	{
		instance = this;
		// Takes the player data here rather than in Start so it is ready before any other object's
		// Start runs.
		_playerData = KZPlayerData.GetInstance();
	}
	void Start()
	{
		// Each panel is initialised before one is opened, because the Open and Close calls below
		// and TopBarUpdate work on these panels.
		_invenType = enumKZItemType.NONE;
		_lobbyUI.Init();
		_characterUI.Init();
		_upgradeUI.Init();
		_shopUI.Init();
		_darkShopUI.Init();
		_couponUI.Init();
		_achiveUI.Init();
        _popUpUI.Init();
		_inventory.Init();
		_mapUI.Init();

        // A player with no character yet starts on the character select panel; otherwise the lobby
        // opens, which also refreshes the top bar.
        if(_playerData.PlayerCharacterType == enumKZCHARACTER.NONE){
            Clk_Charcter();
        }else{
            Clk_Lobby();
        }

        // Runs last and is independent of which panel opened.
        GetShopItem();
        
    }




    /*
     * Updates
     * */
    public void TopBarUpdate()
    {
		// Refreshes the cached character, stat and equipment fields as well as the labels, and
		// records a login time on each call; many handlers call it after changing currency so the
		// bar matches the data.
		_character = _playerData.PlayerCharacter;
		_character.SetLastLogin();
        _stat   		= _character.GetStat();
       _weapon 	= _character.GetItem(enumKZItemType.WEAPON);
       _helmet = _character.GetItem(enumKZItemType.HELMET);
       _armor = _character.GetItem(enumKZItemType.ARMOR);
        _artifact1 		= _character.GetItem(enumKZItemType.ARTIFACT1);
        _artifact2 		= _character.GetItem(enumKZItemType.ARTIFACT2);
       _potion = _character.GetItem(enumKZItemType.POTION);

		// Each label is checked on its own, so a top bar that lacks one label still updates the
		// others.
		if (_topBar != null)
		{
			if (_topBar.level != null)
			{
				// A null stat or character shows an empty label instead of a number.
				_topBar.level.text = _stat   != null ? _stat.LEVEL.ToString()             : string.Empty;
			}
			if (_topBar.star != null)
			{
				_topBar.star.text  = _character != null ? _character.totalGradeCount.ToString() : string.Empty;
			}
			if (_topBar.coin != null)
			{
				_topBar.coin.text  = _playerData.Coin.ToString();
			}
			if (_topBar.jem != null)
			{
				_topBar.jem.text   = _playerData.Gem.ToString();
			}
		}
    }


	/*
	 * ButtonActions
	 * */
	public void Clk_Charcter()
	{
		// Unlike the shop, coupon and dark shop handlers, this only closes the lobby panel before
		// opening its own.
		KZUIEffect.instance.AllEffectDestroy ();
		_lobbyUI.Close();
		_characterUI.Open();
		ZGSoundMgr.PlaySound("Button_click");
	}
	public void Clk_Upgrade()
	{
		KZUIEffect.instance.AllEffectDestroy ();
		_lobbyUI.Close();
		_upgradeUI.Open();
		ZGSoundMgr.PlaySound("Button_click");

		// During the tutorial, opening the upgrade panel shows the matching tutorial step.
		if (KZTutorialLobby.isTutorial) {
			KZPopup.Instance.OnOpenTutorial ("UpgradeMenu", KZTutorialLobby._instance.UpgradeMenu);
		}
	}
	public void Clk_Shop()
	{
        

		// Closes every panel except the dark shop and the coupon panel, then opens the shop.
		KZUIEffect.instance.AllEffectDestroy ();
		_lobbyUI.Close();
		_characterUI.Close();
		_upgradeUI.Close();
		_achiveUI.Close();
		_mapUI.Close();
        _popUpUI.Close();
        _inventory.Close();
        _shopUI.Open();
		ZGSoundMgr.PlaySound("Button_click");
	}
    public void Clk_DarkShop() 
    {
        // Closes every other panel, so only the dark shop is visible after the click.
        KZUIEffect.instance.AllEffectDestroy();
        _lobbyUI.Close();
        _characterUI.Close();
        _upgradeUI.Close();
        _achiveUI.Close();
        _mapUI.Close();
        _popUpUI.Close();
        _inventory.Close();
        _shopUI.Close();
        _couponUI.Close();
        _darkShopUI.Open();
		ZGSoundMgr.PlaySound("Button_click");
    }

	public void Clk_Coupon() 
	{

		KZUIEffect.instance.AllEffectDestroy();
		_lobbyUI.Close();
		_characterUI.Close();
		_upgradeUI.Close();
		_achiveUI.Close();
		_mapUI.Close();
		_popUpUI.Close();
		_inventory.Close();
		_shopUI.Close();
		_darkShopUI.Close();
		_couponUI.Open();
		ZGSoundMgr.PlaySound("Button_click");
	}

	public void Clk_Achievement()
	{
		KZUIEffect.instance.AllEffectDestroy ();
		_lobbyUI.Close();
		_achiveUI.Open();
		ZGSoundMgr.PlaySound("Button_click");

	}
	/// <summary>
	/// Returns to the lobby from any panel, and is also the callback of the option popup and the
	/// end step of character selection. Outside the tutorial it can grant a one-time gem bonus.
	/// </summary>
	public void Clk_Lobby()
	{
        // The effect manager is null-checked here because this method can run from Start, possibly
        // before KZUIEffect.instance exists.
        if (KZUIEffect.instance != null)
        {
            KZUIEffect.instance.AllEffectDestroy();
        }
		_characterUI.Close();
		_shopUI.Close();
        _darkShopUI.Close();
		_couponUI.Close();
		_upgradeUI.Close();
		_achiveUI.Close();
		_mapUI.Close();
		_popUpUI.Close();
		_inventory.Close();

		_lobbyUI.Open();

		// Also fills _character and the equipment fields that later handlers depend on.
		TopBarUpdate();
		if (KZTutorialLobby.isTutorial) {
			// At step 0 the start popup is shown and the step moves to 1, so the next return to
			// the lobby shows the "LobbyGo" popup instead; other step values show nothing.
			switch(KZTutorialLobby._instance.lobbyStep){
			case 0:
				KZPopup.Instance.OnOpenTutorial("LobbyStart",KZTutorialLobby._instance.LobbyStart);
				KZTutorialLobby._instance.lobbyStep++;
				break;
			case 1: 
				KZPopup.Instance.OnOpenTutorial("LobbyGo",KZTutorialLobby._instance.LobbyGo);
				break;
			}
			
		} 
		else {
			if (KZAttendEvent._instance != null) {
				KZAttendEvent._instance.CheckAttendEvent();
			}
			ZGSoundMgr.PlaySound("Button_click");

			// One-time gem bonus tracked by two PlayerPrefs flags. For a fresh player both read
			// "N", so the first branch grants 300 gems and sets both flags. A player with only the
			// first flag set gets 300 through the second branch. After either branch the second
			// flag is "Y", so neither branch runs again.
			if (PlayerPrefs.GetString ("KZGoodGamePlay", "N").Equals ("N")) {
				KZPlayerData.GetInstance ().TakeIngredient (enumKZSellType.GEM, 300);
				CreateRewordPrefab (enumKZSellType.GEM, 300);
				PlayerPrefs.SetString ("KZGoodGamePlay", "Y");
				PlayerPrefs.SetString ("KZGoodGamePlay2", "Y");
			} else if (PlayerPrefs.GetString ("KZGoodGamePlay2", "N").Equals ("N")) {
				KZPlayerData.GetInstance ().TakeIngredient (enumKZSellType.GEM, 300);
				CreateRewordPrefab (enumKZSellType.GEM, 300);
				PlayerPrefs.SetString ("KZGoodGamePlay2", "Y");
			}
		}
		
	}
	public void Clk_Start()
	{
        if (KZUIEffect.instance != null)
        {
            KZUIEffect.instance.AllEffectDestroy();
        }
		_lobbyUI.Close();
		_mapUI.Open();
		ZGSoundMgr.PlaySound("Button_click");

		if (KZTutorialLobby.isTutorial) {
			KZPopup.Instance.OnOpenTutorial ("StageSelect", KZTutorialLobby._instance.StageSelect);
		} 
	}
	public void Clk_Mission()
	{
		KZQuest._instance.Clk_Day_Quest();
	}

	/// <summary>
	/// Grants the free coin reward only when the countdown in KZFreeCoinTime has reached zero. The
	/// first claim on a new calendar day resets the amount to defaultCoin. Each claim then adds
	/// incCoin for the next one, so claims on the same day give defaultCoin, then defaultCoin +
	/// incCoin, and so on.
	/// </summary>
	public void Clk_FreeCoin(){
		if (KZFreeCoinTime.time > 0)
			return;
		// The day is compared as the string form of DateTime.Today, so both the stored and the
		// current date depend on the device's culture formatting.
		string today = System.DateTime.Today.ToString ();
		string lastFreeCoinDate = PlayerPrefs.GetString ("FreeCoinDate");

		if (today != lastFreeCoinDate) {
			KZFreeCoinTime._instance.freeCoin = KZFreeCoinTime.defaultCoin;
		}

		_playerData.TakeIngredient (enumKZSellType.COIN, KZFreeCoinTime._instance.freeCoin);
		// Reads _character, which TopBarUpdate must already have set.
		_character.SetQuestAdd (QUEST_TYPE.GET_FREE_TIME, null);
		// Restarts the countdown before the reward popup appears, so a second click returns at the
		// top guard.
		KZFreeCoinTime.time = KZFreeCoinTime.DefaultTime;
		KZFreeCoinTime._instance.paused = false;
		KZUIEffect.instance.FreeCoinTime (null, false);
		CreateRewordPrefab (enumKZSellType.COIN, KZFreeCoinTime._instance.freeCoin);

		// The increase happens after the grant, so the current claim uses the old amount.
		KZFreeCoinTime._instance.freeCoin += KZFreeCoinTime.incCoin;
		// Saved after the grant, so the day check above fires again only when the date changes.
		PlayerPrefs.SetString ("FreeCoinDate", today);
	}
	public void Clk_OPtion()
	{
		KZUIEffect.instance.AllEffectDestroy ();
		_lobbyUI.Close();
		// Clk_Lobby is passed as the callback, so leaving the options returns through the full
		// lobby refresh.
		KZPopup.OpenOption(Clk_Lobby);
		ZGSoundMgr.PlaySound("Button_click");
	}
	public void Clk_Download()
	{
		_couponUI.Clk_Download();
	}
	
	public void Clk_SocialAchievement()
	{
		_achiveUI.Clk_SocialAchievement();
	}






	
	/*
	 * Tween & Alpha
	 * */
	public void Clk_Select_Tween( GameObject obj )
	{
		// Restarts every TweenScale on the clicked object from its beginning.
		tweenScale = obj.GetComponents<TweenScale>();
		for (int i = 0; i < tweenScale.Length; i++)
		{
			tweenScale[i].ResetToBeginning();
			tweenScale[i].enabled = true;
		}
		
	}
	public void Clk_Select_Alpha( UIWidget widget )
	{
		// Toggles between dimmed and full alpha: 1 becomes 0.7, and 0.7 becomes 1 because 0.7 is
		// not greater than 0.7f.
		widget.alpha = widget.alpha > 0.7f ? 0.7f : 1f;
	}

	public void Clk_Tween_Finish( GameObject obj1, GameObject obj2 )
	{
		// Flips the active state of both objects, so calling it again restores them.
		obj1.SetActive( ! obj1.activeSelf );
		obj2.SetActive( ! obj2.activeSelf );
	}






	
	
	/*
	 * Character Select
	 * */
	public void Clk_SelectOk_ZIG()
	{
        // Marks in PlayerPrefs that a character was chosen, then selects it and refreshes the
        // character panel from the player data.
        PlayerPrefs.SetString("CharacterSelected", "OK");
        _playerData.SelectCharacter(enumKZCHARACTER.ZIG);
		_characterUI.GetPlayerData();

		// In the tutorial, the player gets 5 potions and 50 coins and the tutorial popup takes
		// over; nothing is saved here. Outside the tutorial, SelectedCharacter refreshes the view
		// and saves.
		if (KZTutorialLobby.isTutorial) {
			KZPopup.Instance.OnOpenTutorial("Selected_Zig",KZTutorialLobby._instance.SelectedCharacter);
			_playerData.Potion += 5;
			_playerData.Coin +=50;
		} else {
			SelectedCharacter ();
		}

	}
	/// <summary>
	/// Same flow as Clk_SelectOk_ZIG, for the other character.
	/// </summary>
	public void Clk_SelectOk_ZAG()
	{
        PlayerPrefs.SetString("CharacterSelected", "OK");
        _playerData.SelectCharacter(enumKZCHARACTER.ZAG);
		_characterUI.GetPlayerData();

		if (KZTutorialLobby.isTutorial) {
			KZPopup.Instance.OnOpenTutorial("Selected_Zag",KZTutorialLobby._instance.SelectedCharacter);
			_playerData.Potion += 5;
			_playerData.Coin += 50;
		} else {
			SelectedCharacter ();
		}
	}

	/// <summary>
	/// Clk_Lobby calls TopBarUpdate again; the save comes after the lobby refresh.
	/// </summary>
	private void SelectedCharacter(){
		TopBarUpdate();
		Clk_Lobby();
		_playerData.Save();
	}

	
	public void Show_LoadingBar(){
		KZPopup.Instance.Show_LoadingBar();
	}






	/*
	 * Inventory
	 * */
	public void Clk_ChangeWeapon()
	{
		// Each Clk_Change* handler opens the inventory tab for one slot and records that slot in
		// _invenType, which the buy and equip handlers rely on.
		_inventory.Open();
		_inventory.Open_Weapon_Inven();
		_invenType = enumKZItemType.WEAPON;
		ZGSoundMgr.PlaySound("Button_click");

		if (KZTutorialLobby.isTutorial) {
			KZPopup.Instance.OnOpenTutorial ("Inventory", KZTutorialLobby._instance.Inventory);
		}
	}
	public void Clk_ChangeHelmet()
	{
		_inventory.Open();
		_inventory.Open_Helmet_Inven();
		_invenType = enumKZItemType.HELMET;
		ZGSoundMgr.PlaySound("Button_click");
	}
	public void Clk_ChangeArmor()
	{
		_inventory.Open();
		_inventory.Open_Armor_Inven();
		_invenType = enumKZItemType.ARMOR;
		ZGSoundMgr.PlaySound("Button_click");
	}
	public void Clk_ChangeAtifact1()
	{
		_inventory.Open();
		_inventory.Open_Artifact1_Inven();
		_invenType = enumKZItemType.ARTIFACT1;
		ZGSoundMgr.PlaySound("Button_click");
	}
	public void Clk_ChangeAtifact2()
	{
		_inventory.Open();
		_inventory.Open_Artifact2_Inven();
		_invenType = enumKZItemType.ARTIFACT2;
		ZGSoundMgr.PlaySound("Button_click");
	}
	/// <summary>
	/// Resets _invenType so a later buy or equip click without a slot selects no new list, and
	/// refreshes the upgrade panel so newly equipped items show.
	/// </summary>
	public void Clk_CloseInven()
	{
		_inventory.Close();
		_invenType = enumKZItemType.NONE;
		_upgradeUI.UpdateItemInfo();
		ZGSoundMgr.PlaySound("Button_click");

		if (KZTutorialLobby.isTutorial) {
			KZPopup.Instance.OnOpenTutorial ("ItemUpgrade", KZTutorialLobby._instance.ItemUpgrade);
		}	

		// Each unlock list is cleared only when its flag is set; the flags themselves stay as they
		// are.
		if(isUnlockShow_WP)
		{
			KZItemUnlock._instance._UnlockList_WP.Clear();
		}
		
		if(isUnlockShow_HM)
		{
			KZItemUnlock._instance._UnlockList_HM.Clear();
		}
		
		if(isUnlockShow_AM)
		{
			KZItemUnlock._instance._UnlockList_AM.Clear();
		}
		
		if(isUnlockShow_AT)
		{
			KZItemUnlock._instance._UnlockList_AT.Clear();
		}
	}








	/*
	 * Enchant
	 * */
	public void Clk_EnchantWeapon() // Enchant , Evolution 
	{
		bool isMax = false;
		bool isEvolution = false;
		bool isSuccess = false;
		Transform fxpos = _upgradeUI.sword.BoxBg.transform;

		// While the tutorial enchant coroutine has set isEnchant, further weapon clicks are
		// ignored.
		if (KZTutorialLobby._instance.isEnchant)
			return;

		// 무기 정보 가져오기
		_weapon = _character.GetItem(enumKZItemType.WEAPON);

		// 현재 강화치가 맥스인지 확인
		isMax = _upgradeUI.EnchantMaxCheck(_upgradeUI.sword, _weapon);
		if (isMax)
		{
			EnchantMax();
		} else {
			// 최대 강화치가 아니면 진화 체크 
			isEvolution = _upgradeUI.EvolutionCheck (_upgradeUI.sword, _weapon); 
			if( isEvolution){
				// 진화 처리
				isSuccess = _weapon.Evolution(NoGem, fxpos);
				if (isSuccess)
				{
					// Achievements are counted only when the upgrade reports success.
					_character.SetAchievementAdd(ACHIVEMENT_TYPE.EVOLUTION, "EvolutionWeapon");
				}
			} else {
				// 강화 처리
				isSuccess = _weapon.Enchant(NoMoney, fxpos);
				if (isSuccess)
				{
					_character.SetAchievementAdd(ACHIVEMENT_TYPE.ENCHANT, "EnchantWeapon");
				}
				
				
				// Only the enchant path starts the tutorial follow-up; the evolution path does
				// not.
				if (KZTutorialLobby.isTutorial) {
					StartCoroutine(EnchantTutorial());
				}	
				
			}
		}
		TopBarUpdate();
		_upgradeUI.UpdateItemInfo();
		// During the tutorial the weapon upgrade is not saved, unlike the helmet and armor
		// upgrades, which always save.
		if (!KZTutorialLobby.isTutorial) {
			_playerData.Save();
		}
	}

	private IEnumerator EnchantTutorial(){
		// Sets the flag before waiting, so weapon enchant clicks are already blocked during the
		// 2-second delay.
		KZTutorialLobby._instance.isEnchant = true;
		yield return new WaitForSeconds (2.0f);
		KZPopup.Instance.OnOpenTutorial("ItemUpgradeComplete",KZTutorialLobby._instance.ItemUpgradeComplete);
	}

	/// <summary>
	/// Same max, evolution, enchant order as the weapon, without the tutorial handling and always
	/// saving.
	/// </summary>
	public void Clk_EnchantHelmet()
	{
		bool isMax = false;
		bool isEvolution = false;
		bool isSuccess = false;
		Transform fxpos = _upgradeUI.helmet.BoxBg.transform;

		// 투구 정보 가져오기
		_helmet = _character.GetItem(enumKZItemType.HELMET);
		
		// 현재 강화치가 맥스인지 확인
		isMax = _upgradeUI.EnchantMaxCheck(_upgradeUI.helmet, _helmet);
		if (isMax)
		{
			EnchantMax();
		} else {
			// 최대 강화치가 아니면 진화 체크 
			isEvolution = _upgradeUI.EvolutionCheck (_upgradeUI.helmet, _helmet); 
			if( isEvolution){
				// 진화 처리
				isSuccess = _helmet.Evolution(NoGem, fxpos);
				if (isSuccess)
				{
					_character.SetAchievementAdd(ACHIVEMENT_TYPE.EVOLUTION, "EvolutionHelmet");
				}
			} else {
				// 강화 처리
				isSuccess = _helmet.Enchant(NoMoney, fxpos);
				if (isSuccess)
				{
					_character.SetAchievementAdd(ACHIVEMENT_TYPE.ENCHANT, "EnchantHelmet");
				}
			}
		}
		TopBarUpdate();
		_upgradeUI.UpdateItemInfo();
		_playerData.Save();
	}

	/// <summary>
	/// Same max, evolution, enchant order as the weapon, without the tutorial handling and always
	/// saving.
	/// </summary>
	public void Clk_EnchantArmor()
	{
		bool isMax = false;
		bool isEvolution = false;
		bool isSuccess = false;
		Transform fxpos = _upgradeUI.armor.BoxBg.transform;
		
		// 갑옷 정보 가져오기
		_armor = _character.GetItem(enumKZItemType.ARMOR);
		
		// 현재 강화치가 맥스인지 확인
		isMax = _upgradeUI.EnchantMaxCheck(_upgradeUI.armor, _armor);
		if (isMax)
		{
			EnchantMax();
		} else {
			// 최대 강화치가 아니면 진화 체크 
			isEvolution = _upgradeUI.EvolutionCheck (_upgradeUI.armor, _armor); 
			if( isEvolution){
				// 진화 처리
				isSuccess = _armor.Evolution(NoGem, fxpos);
				if (isSuccess)
				{
					_character.SetAchievementAdd(ACHIVEMENT_TYPE.EVOLUTION, "EvolutionArmor");
				}
			} else {
				// 강화 처리
				isSuccess = _armor.Enchant(NoMoney, fxpos);
				if (isSuccess)
				{
					_character.SetAchievementAdd(ACHIVEMENT_TYPE.ENCHANT, "EnchantArmor");
				}
			}
		}
		TopBarUpdate();
		_upgradeUI.UpdateItemInfo();
		_playerData.Save();
	}







	/*
	 * ButtonProcessing
	 * */
	public void Inven_ButtonCheck( Transform trans )
	{
		// The item row needs a descendant named "ButtonStep" with a UILabel. "1" buys, "2" equips,
		// and "3" (already equipped) or any other text does nothing.
		string buttonStep = GetChildObj(trans, "ButtonStep").GetComponent<UILabel>().text;
		switch(buttonStep){
		case "1": // Buy
			Inven_BuyItem( trans );
			break;
		case "2": // Equip
			Inven_EquipItem( trans );
			break;
		case "3": // Current Equip
			break;
		}
	}

	/// <summary>
	/// Finds the item by the row's "Code" label in the list for the current slot; both artifact
	/// slots share one list. Under NONE the switch sets nothing and the list from the previous call
	/// is used.
	/// </summary>
	private void Inven_BuyItem( Transform trans )
	{
		string itemCode = GetChildObj(trans, "Code").GetComponent<UILabel>().text;
		string type = string.Empty;

		switch( _invenType )
		{
		case enumKZItemType.WEAPON:
			_invenList = _character.WeaponList;
			type = "TakeWeapon";
			break;
		case enumKZItemType.HELMET:
			_invenList = _character.HelmetList;
			type = "TakeHelmet";
			break;
		case enumKZItemType.ARMOR:
			_invenList = _character.ArmorList;
			type = "TakeArmor";
			break;
		case enumKZItemType.ARTIFACT1:
			_invenList = _character.ArtifactList;
			type = "TakeArtifact";
			break;
		case enumKZItemType.ARTIFACT2:
			_invenList = _character.ArtifactList;
			type = "TakeArtifact";
			break;
		}
		
		if( _invenList != null )
		{
			// The loop does not stop at the first match, so each entry whose Code equals itemCode
			// runs its own purchase attempt.
			for( int i = 0 ; i < _invenList.Length ; i++ )
			{
				if( _invenList[i] != null )
				{
					if( itemCode == _invenList[i].Code )
					{
						// Price currency and amount come from the item's database row;
						// SetInvenData deducts them through CheckCapital before marking the item
						// as bought.
						enumKZSellType sellType = SellType( _invenList[i].DBData.BUY_TYPE );
						int sellCnt = _invenList[i].DBData.BUY_CNT;

						bool isSellCheck = SetInvenData( sellType, sellCnt, _invenList, itemCode );
						if( isSellCheck ){
							_inventory.inventoryUIUpdate(trans, _invenList[i], true);
							_character.SetAchievementAdd(ACHIVEMENT_TYPE.TAKE, type);
						}
						ZGSoundMgr.PlaySound("Button_click");
					} 
				}
			}
		}
		// Saves even when nothing was bought, because SetInvenData does not save.
		_playerData.Save();
	}

	/// <summary>
	/// Uses the same slot-to-list mapping as Inven_BuyItem, then equips by code through
	/// SetCurrentItem. _invenType is passed along so the two artifact slots stay distinct.
	/// </summary>
	private void Inven_EquipItem( Transform trans )
	{
		string itemCode = GetChildObj(trans, "Code").GetComponent<UILabel>().text;
		switch( _invenType ){
		case enumKZItemType.WEAPON:
			_invenList = _character.WeaponList;
			break;
		case enumKZItemType.HELMET:
			_invenList = _character.HelmetList;
			break;
		case enumKZItemType.ARMOR:
			_invenList = _character.ArmorList;
			break;
		case enumKZItemType.ARTIFACT1:
			_invenList = _character.ArtifactList;
			break;
		case enumKZItemType.ARTIFACT2:
			_invenList = _character.ArtifactList;
			break;
		}

		if( _invenList != null ){
			for( int i = 0 ; i < _invenList.Length ; i++ ){
				if( _invenList[i] != null ){
					if( itemCode == _invenList[i].Code ){
						_character.SetCurrentItem(itemCode, _invenType);
						_inventory.inventoryUIUpdate(trans, _invenList[i], false);
						ZGSoundMgr.PlaySound("Button_click");
					} 
				}
			}
		}
		_playerData.Save();
		// Closing afterwards resets _invenType to NONE and refreshes the upgrade panel.
		Clk_CloseInven();
	}
	
	/// <summary>
	/// Case-sensitive exact match of database and shop strings to sell types; any other string,
	/// including null, gives NONE, which CheckCapital rejects without a popup.
	/// </summary>
	public enumKZSellType SellType(string type)
	{
		if( type == "COIN" ){
			return enumKZSellType.COIN;
		} else if( type == "GEM" ){
			return enumKZSellType.GEM;
		} else if( type == "STAR" ){
			return enumKZSellType.STAR;
		} else if( type == "WE01" ){
			return enumKZSellType.WE01;
		} else if( type == "WE02" ){
			return enumKZSellType.WE02;
		} else if( type == "WE03" ){
			return enumKZSellType.WE03;
		} else if( type == "HE01" ){
			return enumKZSellType.HE01;
		} else if( type == "HE02" ){
			return enumKZSellType.HE02;
		} else if( type == "HE03" ){
			return enumKZSellType.HE03;
		} else if( type == "AR01" ){
			return enumKZSellType.AR01;
		} else if( type == "AR02" ){
			return enumKZSellType.AR02;
		} else if( type == "AR03" ){
			return enumKZSellType.AR03;
		} else if( type == "AT01" ){
			return enumKZSellType.AT01;
		} else if( type == "AT02" ){
			return enumKZSellType.AT02;
		} else if( type == "AT03" ){
			return enumKZSellType.AT03;
		} else if( type == "ZERO" ){
			return enumKZSellType.ZERO;
		}
		return enumKZSellType.NONE;
	}







	/*
	 * Shop
	 * */
	private void GetShopItem()
	{
		// shopItem stays null when shopGrid is unset; BuyShopItem checks shopGrid first for that
		// reason.
		if( shopGrid != null )
		{
			shopItem = shopGrid.GetComponent<KZShopGrid>().images;
		}
	}

	/// <summary>
	/// Buys the shop entry whose code matches the row's "Code" label and returns after the first
	/// match. Cash items start an in-app purchase request. Every other item is paid and granted at
	/// once through SetShopData.
	/// </summary>
	public void BuyShopItem( Transform trans )
	{
		string code = GetChildObj(trans, "Code").GetComponent<UILabel>().text;
		
		if( shopGrid != null )
		{
			for( int i = 0 ; i < shopItem.Length ; i++ )
			{
				if(shopItem[i].code == code )
				{
					// Only the part before the first '.' is used as the price, so "150.00" gives
					// 150; int.Parse throws on text that is not an integer.
					string[] split = shopItem[i].price.Split('.');
					if( shopItem[i].sellType == enumKZSellType.CASH )
					{
						/** In App Payment Work! */
						#region
                        _shopSaveItem = shopItem[i];
                        // The code is upper-cased before matching, so the comparison ignores case.
                        // A code not listed sends no request, but the item is still stored.
                        switch (shopItem[i].code.ToUpper())
						{
                        case "COM.ALLERIO.BKZERO.1"     : Allerio.HRUnityIAP.OnBuyProductID(Allerio.IAPData.PAY.GEM_1); break;
                        case "COM.ALLERIO.BKZERO.3"     : Allerio.HRUnityIAP.OnBuyProductID(Allerio.IAPData.PAY.GEM_3); break;
                        case "COM.ALLERIO.BKZERO.10"    : Allerio.HRUnityIAP.OnBuyProductID(Allerio.IAPData.PAY.GEM_10); break;
                        case "COM.ALLERIO.BKZERO.50"    : Allerio.HRUnityIAP.OnBuyProductID(Allerio.IAPData.PAY.GEM_50); break;
                        case "COM.ALLERIO.BKZERO.100"   : Allerio.HRUnityIAP.OnBuyProductID(Allerio.IAPData.PAY.GEM_100); break;
						}

                        #endregion
					}
					else
					{
						// quan is parsed as the amount granted and split[0] as the amount paid in
						// sellType.
						SetShopData( shopItem[i].provideType, int.Parse(shopItem[i].quan), shopItem[i].sellType, int.Parse(split[0]) );
					}
					return;
				}
			}
		}
	}


    /// <summary>
    /// Buys the dark shop entry whose item text equals the row's code. Item and money_type are
    /// mapped through SellType, so an unknown money type is rejected. On success the row's price
    /// widgets are hidden, the entry is marked bought and the owned quantity label is refreshed.
    /// </summary>
    public void BuyDarkShopItem(Transform trans)
    {
        KZSvDarkShopData[] dataList = KZDarkShopGrid._darkShopList;
        Transform obj = null;

        string code = GetChildObj(trans, "Code").GetComponent<UILabel>().text;

        if (darkShopGrid != null)
        {
            for (int i = 0; i < dataList.Length; i++)
            {
                if (dataList[i].item.ToString() == code)
                {
                    bool isData = SetShopData(SellType(dataList[i].item), dataList[i].cnt, SellType(dataList[i].money_type), dataList[i].total_value);

                    if (isData)
                    {
                        obj = GetChildObj(trans, "ButtonCoin");

                        if (obj != null)
                        {
                            // Each child is looked up by name and skipped when missing, so rows
                            // without some of these widgets still update.
                            obj.GetComponent<UISprite>().gameObject.SetActive(false);
                        }

                        obj = GetChildObj(trans, "ButtonGem");

                        if (obj != null)
                        {
                            obj.GetComponent<UISprite>().gameObject.SetActive(false);
                        }

                        obj = GetChildObj(trans, "Button_Shadow");

                        if (obj != null)
                        {
                            obj.GetComponent<UISprite>().gameObject.SetActive(false);
                        }

                        obj = GetChildObj(trans, "Price");

                        if (obj != null)
                        {
                            obj.GetComponent<UILabel>().gameObject.SetActive(false);
                        }

                        obj = GetChildObj(trans, "SellType");

                        if (obj != null)
                        {
                            obj.GetComponent<UISprite>().gameObject.SetActive(false);
                        }

                        dataList[i].isBuy = true;

                        obj = GetChildObj(trans, "Own Quan");

                        if (obj != null)
                        {
                            // Shows the new owned count from GetPieceQuan, read after SetShopData
                            // has added the bought amount.
                            obj.GetComponent<UILabel>().text = GetPieceQuan(code).ToString();
                        }

                        _playerData.Save();

                    }

                    // Returns after the first matching code whether or not the purchase succeeded.
                    return;
                }
            }
        }
    }



    /**
     * OwnShardView
     * */
    public int GetPieceQuan(string type)
    {
        // Returns the player's count for one material code; any other string gives 0.
        int quan = 0;
        switch (type)
        {
            case "WE01":
                quan = _playerData.We01;
                break;
            case "WE02":
                quan = _playerData.We02;
                break;
            case "WE03":
                quan = _playerData.We03;
                break;
            case "HE01":
                quan = _playerData.He01;
                break;
            case "HE02":
                quan = _playerData.He02;
                break;
            case "HE03":
                quan = _playerData.He03;
                break;
            case "AR01":
                quan = _playerData.Ar01;
                break;
            case "AR02":
                quan = _playerData.Ar02;
                break;
            case "AR03":
                quan = _playerData.Ar03;
                break;
            case "AT01":
                quan = _playerData.At01;
                break;
            case "AT02":
                quan = _playerData.At02;
                break;
            case "AT03":
                quan = _playerData.At03;
                break;
        }
        return quan;
    }





	/// <summary>
	/// Grants the stored cash item after the purchase succeeds; a price of 0 in CASH passes
	/// CheckCapital without deducting anything.
	/// </summary>
	public void PurchaseComplete()
	{
		/**
		 * 유저 화폐 변경
		 * */
		SetShopData( _shopSaveItem.provideType, int.Parse( _shopSaveItem.quan ), _shopSaveItem.sellType, 0 );
	}
	
	public void PurchaseFail()
	{
		
	}
	





	/// <summary>
	/// Deducts the price first and grants only when that succeeds. Example: a coin price of 100
	/// with 250 coins leaves 150, then adds provideCnt of provideType. A failed price leaves both
	/// untouched and returns false after CheckCapital's popup.
	/// </summary>
	private bool SetShopData( enumKZSellType provideType, int provideCnt, enumKZSellType sellType, int sellCnt )
	{
		bool isData = false;
		isData = CheckCapital( sellType, sellCnt );
		
		if( isData ){
			_playerData.TakeIngredient(provideType, provideCnt);
			// CreateRewordPrefab also refreshes the top bar and saves, so those steps run twice on
			// success.
			CreateRewordPrefab(provideType, provideCnt);
			_shopUI.ShopUIUpdate();
			TopBarUpdate();
			_playerData.Save();
		}
		return isData;
	}
	






	/// <summary>
	/// Deducts the price, then marks every list entry with the given code as bought and shows a
	/// BUY_OK popup for each. No save happens here; the caller saves.
	/// </summary>
	private bool SetInvenData( enumKZSellType sellType, int sellCnt, KZSvItem[] itemList, string code )
	{
		bool isData = false;
		isData = CheckCapital( sellType, sellCnt );
		
		if( isData )
		{
			for( int i = 0  ; i < itemList.Length ; i++ )
			{
				if( itemList[i] != null && code == itemList[i].Code )
				{
					itemList[i].isBuy = true;
                    PopUpMessageOpen(enumKZPOPUPTYPE.BUY_OK);
				}
			}
			TopBarUpdate();

            _inventory.UpdatePiece();
		}
		return isData;
	}



	/// <summary>
	/// Checks the price and, when it is affordable, deducts it at once; otherwise shows the
	/// matching shortage popup and returns false. CASH always passes without deducting. STAR is
	/// only compared with the character's totalGradeCount and nothing is subtracted. Types without
	/// a case, such as NONE, return false silently.
	/// </summary>
	public bool CheckCapital( enumKZSellType sellType, int sellCnt )
	{
		bool isData = false;
		switch( sellType )
		{
		case enumKZSellType.CASH:
			isData = true;
			break;
		case enumKZSellType.COIN:
			// >= allows spending exactly the whole balance: 100 coins pay a price of 100 and leave
			// 0.
			if( _playerData.Coin >= sellCnt ){
				isData = true;
				_playerData.Coin -= sellCnt;
			} else {
				NoMoney();
			}
			break;
		case enumKZSellType.GEM:
			if( _playerData.Gem >= sellCnt ){
				isData = true;
				_playerData.Gem -= sellCnt;
			} else {
				NoGem();
			}
			break;
		case enumKZSellType.STAR:
			// Reads _character, so TopBarUpdate must have run before a STAR price is checked.
			if( _character.totalGradeCount >= sellCnt )
				isData = true;
			else
				NoStar();
			break;
		case enumKZSellType.WE01:
			if( _playerData.We01 >= sellCnt ){
				isData = true;
				_playerData.We01 -= sellCnt;
			} else {
				NoMaterial(enumKZPOPUPTYPE.NO_WE01);
			}
			break;
		case enumKZSellType.WE02:
			if( _playerData.We02 >= sellCnt ){
				isData = true;
				_playerData.We02 -= sellCnt;
			} else {
				NoMaterial(enumKZPOPUPTYPE.NO_WE02);
			}
			break;
		case enumKZSellType.WE03:
			if( _playerData.We03 >= sellCnt ){
				isData = true;
				_playerData.We03 -= sellCnt;
			} else {
				NoMaterial(enumKZPOPUPTYPE.NO_WE03);
			}
			break;
		case enumKZSellType.HE01:
			if( _playerData.He01 >= sellCnt ){
				isData = true;
				_playerData.He01 -= sellCnt;
			} else {
				NoMaterial(enumKZPOPUPTYPE.NO_HE01);
			}
			break;
		case enumKZSellType.HE02:
			if( _playerData.He02 >= sellCnt ){
				isData = true;
				_playerData.He02 -= sellCnt;
			} else {
				NoMaterial(enumKZPOPUPTYPE.NO_HE02);
			}
			break;
		case enumKZSellType.HE03:
			if( _playerData.He03 >= sellCnt ){
				isData = true;
				_playerData.He03 -= sellCnt;
			} else {
				NoMaterial(enumKZPOPUPTYPE.NO_HE03);
			}
			break;
		case enumKZSellType.AR01:
			if( _playerData.Ar01 >= sellCnt ){
				isData = true;
				_playerData.Ar01 -= sellCnt;
			} else {
				NoMaterial(enumKZPOPUPTYPE.NO_AR01);
			}
			break;
		case enumKZSellType.AR02:
			if( _playerData.Ar02 >= sellCnt ){
				isData = true;
				_playerData.Ar02 -= sellCnt;
			} else {
				NoMaterial(enumKZPOPUPTYPE.NO_AR02);
			}
			break;
		case enumKZSellType.AR03:
			if( _playerData.Ar03 >= sellCnt ){
				isData = true;
				_playerData.Ar03 -= sellCnt;
			} else {
				NoMaterial(enumKZPOPUPTYPE.NO_AR03);
			}
			break;
		case enumKZSellType.AT01:
			if( _playerData.At01 >= sellCnt ){
				isData = true;
				_playerData.At01 -= sellCnt;
			} else {
				NoMaterial(enumKZPOPUPTYPE.NO_AT01);
			}
			break;
		case enumKZSellType.AT02:
			if( _playerData.At02 >= sellCnt ){
				isData = true;
				_playerData.At02 -= sellCnt;
			} else {
				NoMaterial(enumKZPOPUPTYPE.NO_AT02);
			}
			break;
		case enumKZSellType.AT03:
			if( _playerData.At03 >= sellCnt ){
				isData = true;
				_playerData.At03 -= sellCnt;
			} else {
				NoMaterial(enumKZPOPUPTYPE.NO_AT03);
			}
			break;
		case enumKZSellType.ZERO:
			if( _playerData.Zero >= sellCnt ){
				isData = true;
				_playerData.Zero -= sellCnt;
			} else {
				NoMaterial(enumKZPOPUPTYPE.NO_ZERO);
			}
			break;
		}
		return isData;
	}

	/// <summary>
	/// Same affordability rules as CheckCapital, but it changes no balance and shows no popup, so
	/// it can be used to test a price beforehand.
	/// </summary>
	public bool isPossibleCapital( enumKZSellType sellType, int sellCnt )
	{
		bool isData = false;
		switch( sellType )
		{
		case enumKZSellType.CASH:
			isData = true;
			break;
		case enumKZSellType.COIN:
			if( _playerData.Coin >= sellCnt ){
				isData = true;
			}
			break;
		case enumKZSellType.GEM:
			if( _playerData.Gem >= sellCnt ){
				isData = true;
			}
			break;
		case enumKZSellType.STAR:
			if( _character.totalGradeCount >= sellCnt )
				isData = true;
			break;
		case enumKZSellType.WE01:
			if( _playerData.We01 >= sellCnt ){
				isData = true;
			}
			break;
		case enumKZSellType.WE02:
			if( _playerData.We02 >= sellCnt ){
				isData = true;
			}
			break;
		case enumKZSellType.WE03:
			if( _playerData.We03 >= sellCnt ){
				isData = true;
			}
			break;
		case enumKZSellType.HE01:
			if( _playerData.He01 >= sellCnt ){
				isData = true;
			}
			break;
		case enumKZSellType.HE02:
			if( _playerData.He02 >= sellCnt ){
				isData = true;
			}
			break;
		case enumKZSellType.HE03:
			if( _playerData.He03 >= sellCnt ){
				isData = true;
			}
			break;
		case enumKZSellType.AR01:
			if( _playerData.Ar01 >= sellCnt ){
				isData = true;
			}
			break;
		case enumKZSellType.AR02:
			if( _playerData.Ar02 >= sellCnt ){
				isData = true;
			}
			break;
		case enumKZSellType.AR03:
			if( _playerData.Ar03 >= sellCnt ){
				isData = true;
			}
			break;
		case enumKZSellType.AT01:
			if( _playerData.At01 >= sellCnt ){
				isData = true;
			}
			break;
		case enumKZSellType.AT02:
			if( _playerData.At02 >= sellCnt ){
				isData = true;
			}
			break;
		case enumKZSellType.AT03:
			if( _playerData.At03 >= sellCnt ){
				isData = true;
			}
			break;
		case enumKZSellType.ZERO:
			if( _playerData.Zero >= sellCnt ){
				isData = true;
			}
			break;
		}
		return isData;
	}


    /// <summary>
    /// Switches a row to the bought-but-not-equipped state: the buy and equipped buttons are hidden
    /// and the equip button is shown.
    /// </summary>
    void ChangeButtonByBuy(Transform buyButton, Transform equiButton, Transform equippedButton)
    {
        buyButton.gameObject.SetActive(false);
        equiButton.gameObject.SetActive(true);
        equippedButton.gameObject.SetActive(false);
    }



	/*
	 * Achievement
	 * */
	public void Achieve_Receive( Transform trans )
	{
		// Reads the achievement code and the reward amount from the row's "Code" and "Reword"
		// labels; int.Parse throws if the reward text is not an integer.
		string achieveCode = GetChildObj(trans, "Code").GetComponent<UILabel>().text;
		int reword = int.Parse( GetChildObj(trans, "Reword").GetComponent<UILabel>().text );

		KZSvAchievement achievement = _character.GetAchieve( achieveCode );
		if( achievement == null )
		{
			return;
		}

		// A reward is paid only when it is positive and the cleared step is past the received
		// step. Example: ClearStep 3 and ReceiveStep 2 pay out, while 2 and 2 do nothing.
		// SetAchieveReceive records the payment so the same step is not paid twice.
		int step 					= achievement.ClearStep( achieveCode );
		int receiveStep				= achievement.ReceiveStep;
		string rewordType			= achievement.RewordType( achieveCode );
		enumKZSellType sellType = enumKZSellType.NONE;

		if( reword > 0 && step > receiveStep )
		{
			sellType = _playerData.ReturnSellType( rewordType );
			_playerData.TakeIngredient( sellType , reword );
			_character.SetAchieveReceive( achieveCode );
			_achiveUI.rewordReceived( trans, achievement );
			CreateRewordPrefab( sellType, reword );
		}
	}






	/*
	 * Stage
	 * */
	public void Clk_Stage1(){
		// Stage 1 also advances the tutorial; the other stage buttons only open the popup with
		// their number.
		_mapUI.OpenPopUp(1);
		if (KZTutorialLobby.isTutorial) {
			KZPopup.Instance.OnOpenTutorial ("GameStart", KZTutorialLobby._instance.GameStart);
		}	
	}
	public void Clk_Stage2(){
		_mapUI.OpenPopUp(2);
	}
	public void Clk_Stage3(){
		_mapUI.OpenPopUp(3);
	}
	public void Clk_Stage4(){
		_mapUI.OpenPopUp(4);
	}
	public void Clk_Stage5(){
		_mapUI.OpenPopUp(5);
	}
	public void Clk_Stage6(){
		_mapUI.OpenPopUp(6);
	}
	public void Clk_Stage7(){
		_mapUI.OpenPopUp(7);
	}
	public void Clk_Stage8(){
		_mapUI.OpenPopUp(8);
	}
	public void Clk_Stage9(){
		_mapUI.OpenPopUp(9);
	}
	public void Clk_Stage10(){
		_mapUI.OpenPopUp(10);
	}
	/// <summary>
	/// Moves to the next map with wraparound after 22, then passes MapStageUpdate an offset of 0
	/// for an even target and 1 for an odd one. Example: map 3 goes to 4 with 0, and map 22 goes to
	/// 23, wraps to 1 and gets 1.
	/// </summary>
	public void Clk_NextMap(){
		
		int update = 0;
		
		int temp = _character.CurrentMap + 1;
		if( temp > 22)
		{
			temp = 1;
		}
		
		if( temp != 0 && temp % 2 == 0 )
		{
			update = 0;
		} else {
			update = 1;
		}
		
		_mapUI.MapStageUpdate(temp, update);
		ZGSoundMgr.PlaySound("Button_click");
	}
	
	/// <summary>
	/// Moves to the previous map with wraparound below 1, then passes an offset of -1 for an even
	/// target and 0 for an odd one. Example: map 1 goes to 0, wraps to 22 and gets -1, while map 4
	/// goes to 3 and gets 0.
	/// </summary>
	public void Clk_BeforeMap(){
		
		int update = 0;
		
		int temp = _character.CurrentMap - 1;
		if( temp < 1)
		{
			temp = 22;
		}
		
		if( temp != 0 && temp % 2 == 0)
		{
			update = -1;
		} else {
			update = 0;
		}
		
		_mapUI.MapStageUpdate(temp, update);
		ZGSoundMgr.PlaySound("Button_click");
	}

	

	/*
	 * PopUp Stage
	 * */
	public void Clk_Normal(){
		// Normal, Hard and Hell pass levels 1, 2 and 3 to the map panel.
		_mapUI.SelectLevel(1);
	}
	public void Clk_Hard(){
		_mapUI.SelectLevel(2);
	}
	public void Clk_Hell(){
		_mapUI.SelectLevel(3);
	}

	public void Clk_Go(){
		// Lobby effects and the "Lobby" resources are released before the stage loads.
		KZUIEffect.instance.AllEffectDestroy ();
		HRResourceManager.Unloaded ("Lobby");
		_mapUI.GoToPlay();
		ZGSoundMgr.PlaySound("Button_click");
	}
	public void Clk_CloseStagePopUp(){
		_mapUI.ClosePopUp();
		// Reports the return to the map view to KZPause after the stage popup closes.
		KZPause._instance.CallBackProcess( LOBBY_TYPE.MAP );
		ZGSoundMgr.PlaySound("Button_click");
	}

	/*
	 * Help Button
	 * */
	public void Clk_Help_Control(){
		KZHelp._instance.Open_Control();
		ZGSoundMgr.PlaySound("Button_click");
	}
	public void Clk_Help_Piece(){
		KZHelp._instance.Open_Piece();
		ZGSoundMgr.PlaySound("Button_click");
	}
	public void Clk_Help_Item(){
		KZHelp._instance.Open_Item();
		ZGSoundMgr.PlaySound("Button_click");
	}
	public void Clk_Help_Stage(){
		KZHelp._instance.Open_Stage();
		ZGSoundMgr.PlaySound("Button_click");
	}
	public void Clk_Help_Level(){
		KZHelp._instance.Open_Level();
		ZGSoundMgr.PlaySound("Button_click");
	}


  /// <summary>
  /// Shows the reward animation for an amount already granted; it grants nothing itself. The prefab
  /// and its parent camera transform are loaded once and cached. If the prefab cannot be loaded,
  /// nothing is shown, and the top bar refresh, save and sound are skipped as well.
  /// </summary>
  public void CreateRewordPrefab(enumKZSellType type, int reword){
    if (rewordPrefab == null){
      rewordPrefab = ZGDataContainer.GetPrefab ("Reword");
    }
    
    if (rewordPrefabParent == null){
      rewordPrefabParent = KZPopup.Instance.CameraTrs;
    }

    if (rewordPrefab != null){
		KZUTIL.Instantiate<KZReword>(rewordPrefab, rewordPrefabParent).Show_Reword (type, reword);

      TopBarUpdate ();

      _playerData.Save ();
		ZGSoundMgr.PlaySound("Receive");
    }
  }

	public void PopUpMessageClose(){
		_popUpUI.Close();
		ZGSoundMgr.PlaySound("Button_click");
	}

	/// <summary>
	/// Shortage helpers used by CheckCapital and as callbacks for the enchant and evolution calls;
	/// each only opens the matching popup.
	/// </summary>
	private void NoMoney(){
		PopUpMessageOpen(enumKZPOPUPTYPE.NO_MONEY);
	}
	private void NoGem(){
		PopUpMessageOpen(enumKZPOPUPTYPE.NO_GEM);
	}
	private void NoStar(){
		PopUpMessageOpen(enumKZPOPUPTYPE.NO_STAR);
	}
	private void EnchantMax(){
		PopUpMessageOpen(enumKZPOPUPTYPE.ENCHANT_MAX);
	}
	private void NoMaterial( enumKZPOPUPTYPE type ){
		PopUpMessageOpen(type);
	}

	/// <summary>
	/// Reports the popup state to KZPause and fills the message and OK text from localization keys.
	/// A type without a case leaves both labels empty but still opens the popup. Effects are
	/// cleared first so they do not stay over the popup.
	/// </summary>
	public void PopUpMessageOpen( enumKZPOPUPTYPE type )
	{
		KZPause._instance.CallBackProcess(LOBBY_TYPE.LOBBY_POPUP);

		string message = string.Empty;
		string ok = string.Empty;

		switch( type )
		{
		case enumKZPOPUPTYPE.NO_MONEY:
			message = ZGLocalize.Text("ID_NOT_MONEY");
			ok = ZGLocalize.Text("ID_OK"); 
			break;
		case enumKZPOPUPTYPE.NO_GEM:
			message = ZGLocalize.Text("ID_NOT_GEM");
			ok = ZGLocalize.Text("ID_OK"); 
			break;
		case enumKZPOPUPTYPE.NO_STAR:
			message = ZGLocalize.Text("ID_NOT_STAR");
			ok = ZGLocalize.Text("ID_OK"); 
			break;
		case enumKZPOPUPTYPE.ENCHANT_MAX:
			message = ZGLocalize.Text("ID_ENCHANT_MAX");
			ok = ZGLocalize.Text("ID_OK"); 
			break;
		case enumKZPOPUPTYPE.BUY_OK:
			message = ZGLocalize.Text("ID_BUY_OK");
			ok = ZGLocalize.Text("ID_OK"); 
			break;
		case enumKZPOPUPTYPE.NO_WE01:
			message = ZGLocalize.Text("ID_NOT_WE01");
			ok = ZGLocalize.Text("ID_OK"); 
			break;
		case enumKZPOPUPTYPE.NO_WE02:
			message = ZGLocalize.Text("ID_NOT_WE02");
			ok = ZGLocalize.Text("ID_OK"); 
			break;
		case enumKZPOPUPTYPE.NO_WE03:
			message = ZGLocalize.Text("ID_NOT_WE03");
			ok = ZGLocalize.Text("ID_OK"); 
			break;
		case enumKZPOPUPTYPE.NO_HE01:
			message = ZGLocalize.Text("ID_NOT_HE01");
			ok = ZGLocalize.Text("ID_OK"); 
			break;
		case enumKZPOPUPTYPE.NO_HE02:
			message = ZGLocalize.Text("ID_NOT_HE02");
			ok = ZGLocalize.Text("ID_OK"); 
			break;
		case enumKZPOPUPTYPE.NO_HE03:
			message = ZGLocalize.Text("ID_NOT_HE03");
			ok = ZGLocalize.Text("ID_OK"); 
			break;
		case enumKZPOPUPTYPE.NO_AR01:
			message = ZGLocalize.Text("ID_NOT_AR01");
			ok = ZGLocalize.Text("ID_OK"); 
			break;
		case enumKZPOPUPTYPE.NO_AR02:
			message = ZGLocalize.Text("ID_NOT_AR02");
			ok = ZGLocalize.Text("ID_OK"); 
			break;
		case enumKZPOPUPTYPE.NO_AR03:
			message = ZGLocalize.Text("ID_NOT_AR03");
			ok = ZGLocalize.Text("ID_OK"); 
			break;
		case enumKZPOPUPTYPE.NO_AT01:
			message = ZGLocalize.Text("ID_NOT_AT01");
			ok = ZGLocalize.Text("ID_OK"); 
			break;
		case enumKZPOPUPTYPE.NO_AT02:
			message = ZGLocalize.Text("ID_NOT_AT02");
			ok = ZGLocalize.Text("ID_OK"); 
			break;
		case enumKZPOPUPTYPE.NO_AT03:
			message = ZGLocalize.Text("ID_NOT_AT03");
			ok = ZGLocalize.Text("ID_OK"); 
			break;
		case enumKZPOPUPTYPE.NO_ZERO:
			message = ZGLocalize.Text("ID_NOT_ZERO");
			ok = ZGLocalize.Text("ID_OK"); 
			break;
		case enumKZPOPUPTYPE.NOT_SELECTED_LEVEL:
			message = ZGLocalize.Text("ID_NOT_SELECTED_LEVEL");
			ok = ZGLocalize.Text("ID_OK"); 
			break;
		}

		KZUIEffect.instance.AllEffectDestroy();

		_popUpUI.messageLabel.text = message;
		_popUpUI.okLabel.text = ok;
		_popUpUI.Open();
	}
















	/*
	 * ##########################################==SUB=================================================##########################################
	 * */ 

	/*
	 * Get Child Object
	 * */
	public Transform GetChildObj( Transform source, string strName )
	{
		// GetComponentsInChildren includes the source itself and, by default, only active
		// descendants, so inactive children are never found. The first name match in hierarchy
		// order is returned, or null when there is none; callers that chain GetComponent on the
		// result need the child to exist.
		Transform[] sourceChild = source.GetComponentsInChildren< Transform >();
		Transform targetChild = null;
		
		for( int i = 0 ; i < sourceChild.Length ; i++ )
		{
			if( sourceChild[i].name == strName )
			{ 
				targetChild = sourceChild[i];
				break;
			}
		}
		return targetChild;
	}
}
