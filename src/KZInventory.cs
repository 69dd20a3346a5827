/*
 * Drives the inventory panel for one equipment slot at a time: a grid of the character's owned
 * items plus four piece icons with their counts. Each Open_*_Inven handler fills the grid from the
 * character's list for that slot, passes in the currently equipped code, records the slot type,
 * and then refreshes the piece row. When a grid entry is clicked, inventoryUIUpdate hands it to a
 * private KZLobby_Upgrade instance, whose ItemUI_InfoSetting draws the card in inventory mode.
 * Init has to run before inventoryUIUpdate, because Init is where the cached grid reference is
 * resolved.
 */
using System;
using UnityEngine;

/// <summary>
/// 구매, 강화. 메인
/// </summary>
[System.Serializable]
public class KZInventory : KZLobby_Base
{
    public Transform inventoryGridTrans;
    /// <summary>
    /// Resolved once in Init and read only by inventoryUIUpdate; the Open_* handlers call
    /// GetComponent on inventoryGridTrans each time instead.
    /// </summary>
    private KZInventoryGrid inventoryGrid;

    public Transform player;
    public UISprite pieceImg0, pieceImg1, pieceImg2, pieceImg3;
    public UILabel pieceCnt0, pieceCnt1, pieceCnt2, pieceCnt3;

    /// <summary>
    /// A separate instance used only to reach ItemUI_InfoSetting. This class never calls its Init
    /// or Start.
    /// </summary>
    private KZLobby_Upgrade _upgradeUI = new KZLobby_Upgrade();
    /// <summary>
    /// Stays NONE until an Open_* handler runs. While it is NONE, UpdatePiece matches no case and
    /// leaves the piece icons and counts as they are.
    /// </summary>
    private enumKZItemType itemType = enumKZItemType.NONE;

    /// <summary>
    /// 시작 세팅
    /// </summary>
    public override void Init()
    {
        // Close runs first, and only then is the grid component looked up.
        Close();

        // The lookup happens only while the cache is empty, so calling Init again keeps the first
        // reference.
        if (inventoryGrid == null)
        {
            if (inventoryGridTrans != null)
                inventoryGrid = inventoryGridTrans.GetComponent<KZInventoryGrid>();
        }
    }

    /// <summary>
    /// 시작
    /// </summary>
    public override void Start()
    {
        // Fills the _playerData that UpdatePiece later reads for the piece counts.
        GetPlayerData();
        player.gameObject.SetActive(false);

        //★ LOG ☆
        KZPause._instance.CallBackProcess(LOBBY_TYPE.INVENTORY);
        //★ LOG ☆
    }


    public override void End()
    {
        KZUIEffect.instance.AllEffectDestroy();
    }

    public void UpdatePiece()
    {
        // Slot 0 always shows the shared ZERO piece. Slots 1 to 3 show the three pieces for the
        // current type, so ARMOR shows AR01, AR02 and AR03 with their counts. Both artifact
        // handlers set ARTIFACT, so both artifact slots show the same AT pieces.
        switch (itemType)
        {
            case enumKZItemType.WEAPON:
                pieceImg0.spriteName = "ZERO";
                pieceImg1.spriteName = "WE01";
                pieceImg2.spriteName = "WE02";
                pieceImg3.spriteName = "WE03";

                pieceCnt0.text = _playerData.Zero.ToString();
                pieceCnt1.text = _playerData.We01.ToString();
                pieceCnt2.text = _playerData.We02.ToString();
                pieceCnt3.text = _playerData.We03.ToString();

                break;

            case enumKZItemType.HELMET:
                pieceImg0.spriteName = "ZERO";
                pieceImg1.spriteName = "HE01";
                pieceImg2.spriteName = "HE02";
                pieceImg3.spriteName = "HE03";

                pieceCnt0.text = _playerData.Zero.ToString();
                pieceCnt1.text = _playerData.He01.ToString();
                pieceCnt2.text = _playerData.He02.ToString();
                pieceCnt3.text = _playerData.He03.ToString();

                break;

            case enumKZItemType.ARMOR:
                pieceImg0.spriteName = "ZERO";
                pieceImg1.spriteName = "AR01";
                pieceImg2.spriteName = "AR02";
                pieceImg3.spriteName = "AR03";

                pieceCnt0.text = _playerData.Zero.ToString();
                pieceCnt1.text = _playerData.Ar01.ToString();
                pieceCnt2.text = _playerData.Ar02.ToString();
                pieceCnt3.text = _playerData.Ar03.ToString();

                break;

            case enumKZItemType.ARTIFACT:
                pieceImg0.spriteName = "ZERO";
                pieceImg1.spriteName = "AT01";
                pieceImg2.spriteName = "AT02";
                pieceImg3.spriteName = "AT03";

                pieceCnt0.text = _playerData.Zero.ToString();
                pieceCnt1.text = _playerData.At01.ToString();
                pieceCnt2.text = _playerData.At02.ToString();
                pieceCnt3.text = _playerData.At03.ToString();

                break;
        }
    }

    /// <summary>
    /// 상점에서 ITEM 클릭시 UpgracdeUI로 넘겨주기
    /// </summary>
    public void inventoryUIUpdate(Transform obj, KZSvItem _item, bool isPurchased = false)
    {
        // MappingUI turns the clicked grid transform into its ItemUISet. Passing isInven as true
        // makes the card show the buy currency, price, star lock and buy/equip button instead of
        // the enchant controls.
        _upgradeUI.ItemUI_InfoSetting(inventoryGrid.MappingUI(obj), _item, _item.DBData, true, isPurchased);
    }


    public void Open_Weapon_Inven()
    {
        // The equipped weapon's code lets the grid tell the equipped entry apart. itemType is set
        // only after the grid is filled, so the following UpdatePiece uses the new slot.
        inventoryGridTrans.GetComponent<KZInventoryGrid>().InitItem(KZLobby_Base._character, KZLobby_Base._character.WeaponList, KZLobby_Base._character.GetItem(enumKZItemType.WEAPON).Code);
        itemType = enumKZItemType.WEAPON;
        UpdatePiece();
    }

    public void Open_Helmet_Inven()
    {
        inventoryGridTrans.GetComponent<KZInventoryGrid>().InitItem(KZLobby_Base._character, KZLobby_Base._character.HelmetList, KZLobby_Base._character.GetItem(enumKZItemType.HELMET).Code);
        itemType = enumKZItemType.HELMET;
        UpdatePiece();
    }

    public void Open_Armor_Inven()
    {
        inventoryGridTrans.GetComponent<KZInventoryGrid>().InitItem(KZLobby_Base._character, KZLobby_Base._character.ArmorList, KZLobby_Base._character.GetItem(enumKZItemType.ARMOR).Code);
        itemType = enumKZItemType.ARMOR;
        UpdatePiece();
    }

    public void Open_Artifact1_Inven()
    {
        // Artifact1 and Artifact2 use the same ArtifactList. They differ only in which equipped
        // artifact code goes to the grid, and both show the ARTIFACT pieces.
        inventoryGridTrans.GetComponent<KZInventoryGrid>().InitItem(KZLobby_Base._character, KZLobby_Base._character.ArtifactList, KZLobby_Base._character.GetItem(enumKZItemType.ARTIFACT1).Code);
        itemType = enumKZItemType.ARTIFACT;
        UpdatePiece();
    }

    public void Open_Artifact2_Inven()
    {
        inventoryGridTrans.GetComponent<KZInventoryGrid>().InitItem(KZLobby_Base._character, KZLobby_Base._character.ArtifactList, KZLobby_Base._character.GetItem(enumKZItemType.ARTIFACT2).Code);
        itemType = enumKZItemType.ARTIFACT;
        UpdatePiece();
    }


}
