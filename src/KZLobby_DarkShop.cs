/*
 * Opens the dark shop panel: it sets a localized title, loads player data, has the shop grid held
 * by the shared lobby object rebuild its items, and reports the panel through KZPause. End clears
 * every active UI effect.
 */
using System;
using UnityEngine;

/// <summary>
/// 상점
/// </summary>
[Serializable]
public class KZLobby_DarkShop : KZLobby_Base
{

    public UILabel titleLabel;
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
        titleLabel.text = ZGLocalize.Text("ID_DARKSHOP");

        GetPlayerData();

        // The grid is reached through the static kzlobby on every Start, so its items are rebuilt
        // each time the panel opens.
        KZLobby_Base.kzlobby.darkShopGrid.GetComponent<KZDarkShopGrid>().InitItem();        

        //★ LOG ☆
        KZPause._instance.CallBackProcess(LOBBY_TYPE.DARKSHOP);
        //★ LOG ☆
    }

    public override void End()
    {
        KZUIEffect.instance.AllEffectDestroy();
    
    }

}
