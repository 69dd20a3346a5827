/*
 * Shows a coupon text chosen by the player's character type when the panel starts, and offers a
 * button that opens an external store page. Init only closes the panel, and End does nothing.
 */
using System;
using UnityEngine;

/// <summary>
/// 쿠폰
/// </summary>
[Serializable]
public class KZLobby_Coupon : KZLobby_Base
{
    public UILabel couponLabel;

    /// <summary>
    /// Both strings are set in the inspector. If the character type is neither ZIG nor ZAG, Start
    /// leaves couponLabel showing its previous text.
    /// </summary>
    public string _couponZig = string.Empty;
    public string _couponZag = string.Empty;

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
        GetPlayerData();

        if (_playerData.PlayerCharacterType == enumKZCHARACTER.ZIG)
            couponLabel.text = _couponZig;
        else if (_playerData.PlayerCharacterType == enumKZCHARACTER.ZAG)
            couponLabel.text = _couponZag;

    }

    public override void End()
    {
       
    }

    /// <summary>Clks the download.</summary>
    public void Clk_Download()
    {
        // Application.OpenURL hands the address to the operating system, which opens it outside
        // the game.
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.app");
    }

}
