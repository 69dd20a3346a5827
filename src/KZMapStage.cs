using System;
using UnityEngine;

//===========================================================================//
//. 스테이지 UI 셋
//===========================================================================//
[Serializable]
public class StageUISet
{
    public UISprite Stage;                      // 스테이지의 상태
    public Transform stageNum;                  // 스테이지 번호
    /// <summary>
    /// The array length sets how many stars a stage button can show.
    /// </summary>
    public UISprite[] GradeStar = new UISprite[5];  // 스테이지 클리어 등급 별
}
//===========================================================================//
// 스테이지 팝업 UI 셋
//===========================================================================//
[Serializable]
public class StagePopUpUISet
{
    /// <summary>
    /// Shown as "map - stage".
    /// </summary>
    public UILabel Stage;                       //스테이지 이름(번호) ex:1-1,1-2,...,22-8
    public UILabel TimeLimit;                   //시간제한
    public UISprite[] Star = new UISprite[5];       //현재 달성등급 - 별
    /// <summary>
    /// StageLevel and StageLevelLine run in parallel, one entry per difficulty, indexed by level -
    /// 1.
    /// </summary>
    public UISprite[] StageLevel = new UISprite[3]; //레벨 단계
    public UISprite[] StageLevelLine = new UISprite[3];
    /// <summary>
    /// Filled from the first slot, one slot per positive reward.
    /// </summary>
    public UISprite[] Reword = new UISprite[5];
}
