/*
 * Groups the five UILabel references of the lobby top bar. It has no logic, and [Serializable]
 * lets the labels be assigned as a nested field in the Unity inspector.
 */
using System;
using UnityEngine;

[Serializable]
public class KZLobby_TopBar
{
    //=========================================================================================//
    // 어트리뷰트                                                                                  
    //=========================================================================================//
    #region Properties
    public UILabel level;        // 레벨 표시
    public UILabel star;         // 별개수 표시
    public UILabel coin;         // 코인 표시
    public UILabel jem;          // 보석 표시
    public UILabel heart;        // 하트 표시
    #endregion

}
