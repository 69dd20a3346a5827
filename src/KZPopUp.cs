/*
 * Lobby popup panel built on KZLobby_Base. Init only closes it, Start only writes a debug log, and
 * End destroys every UI effect. The message and OK labels are inspector references, and nothing
 * here sets their text.
 */
using System;
using UnityEngine;

[Serializable]
public class KZPopUp : KZLobby_Base
{
    //=========================================================================================//
    // 어트리뷰트                                                                                  
    //=========================================================================================//
    #region Properties
    public UILabel messageLabel;
    public UILabel okLabel;
    #endregion

    #region Method
    //=========================================================================================//
    // 메소드                                                                                      
    //=========================================================================================//
    public override void Init()
    {
        Close();
    }
    //=========================================================================================//
    public override void Start()
    {

        Debug.Log("Start");
    }
    //=========================================================================================//
    public override void End()
    {
        // Unlike the null-checked calls in the map screen, End expects KZUIEffect.instance to
        // exist.
        KZUIEffect.instance.AllEffectDestroy();
    }
    #endregion
}
