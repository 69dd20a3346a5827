/*
 * Opens the regular shop panel: it sets a localized title, loads player data, rebuilds the shop
 * grid held by the shared lobby object, shows the potion count, and reports the panel through
 * KZPause. End clears every active UI effect.
 */
using System;
using UnityEngine;

/// <summary>
/// 상점
/// </summary>
[Serializable]
public class KZLobby_Shop : KZLobby_Base
{
    public UILabel titleLabel;
    public UILabel potionCnt;

    /// <summary>
    /// 시작 세팅
    /// </summary>
    public override void Init()
    {
        Close();
    }

    /// <summary>
    /// 시작
    /// </summary>
    public override void Start()
    {
        titleLabel.text = ZGLocalize.Text("ID_SHOP");

        GetPlayerData();

        KZLobby_Base.kzlobby.shopGrid.GetComponent<KZShopGrid>().InitItem();
        // Has to come after GetPlayerData because it reads _playerData.Potion. It is public, so
        // the potion label can be refreshed on its own without rebuilding the grid.
        ShopUIUpdate();

        //★ LOG ☆
        KZPause._instance.CallBackProcess(LOBBY_TYPE.SHOP);
        //★ LOG ☆
    }

    public override void End()
    {
        KZUIEffect.instance.AllEffectDestroy();
    }

    public void ShopUIUpdate()
    {
        potionCnt.text = _playerData.Potion.ToString();
    }
}
