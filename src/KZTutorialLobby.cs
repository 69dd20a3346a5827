/*
 * Drives the lobby tutorial as numbered steps: each public step method shows the matching object
 * in tutorialList and hides all others. Awake checks the TUTORIAL_PLAY preference and either
 * removes this component, when the tutorial was already finished, or sets isTutorial and opens the
 * start popup, whose callback shows step 1. GameStart ends the sequence by writing "Y", clearing
 * the flags and saving player data.
 */
using UnityEngine;
using System.Collections.Generic;

public class KZTutorialLobby : MonoBehaviour
{
    public List<GameObject> tutorialList;
    [System.NonSerialized]
    public static bool isTutorial = false;
    public int lobbyStep;
    public bool isEnchant = false;
    private string _tutorial = string.Empty;
    public static KZTutorialLobby _instance = null;
    private void Awake()
    {
        // Keeps the first instance that wakes; later ones leave _instance unchanged.
        if (null == _instance)
        {
            _instance = this;
        }
        _tutorial = PlayerPrefs.GetString("TUTORIAL_PLAY", "N");
        // Destroy(this) removes only this component, not the GameObject, and takes effect after
        // the current frame, so the hide loop below still runs.
        if (_tutorial.Equals("Y"))
            Destroy(this);
        else
        {
            KZTutorialLobby.isTutorial = true;
            KZPopup.Instance.OnOpenTutorial("StartTutorial", SelectCharacter);
        }
        for (int i = 0; i < tutorialList.Count; i++)
            tutorialList[i].SetActive(false);
    }

    private void Start()
    {
    }
    

    private void ObjActive(int step)
    {
        for (int i = 0; i < tutorialList.Count; i++)
        {
            // Steps are 1-based: ObjActive(3) shows tutorialList[2]. A step of 0 or one past the
            // list's end hides every entry.
            if (i == step - 1)
            {
                tutorialList[i].SetActive(true);
            }
            else
            {
                tutorialList[i].SetActive(false);
            }
        }
    }



    /// <summary>
    /// 캐릭터 선택
    /// </summary>
    private void SelectCharacter()
    {
        ObjActive(1);
    }

    public void SelectedCharacter()
    {
        KZLoading.LoadLevel("PlayScene", null, 1f);
    }
    /// <summary>
    /// 캐릭터 로딩
    /// </summary>
    public void LobbyStart()
    {
        ObjActive(2);
    }
    /// <summary>
    ///  업그레이드 메뉴 누르기
    /// </summary>
    public void UpgradeMenu()
    {
        ObjActive(3);
    }
    /// <summary>
    ///  인벤토리 누르기
    /// </summary>
    public void Inventory()
    {
        ObjActive(4);
    }
    /// <summary>
    /// 아이템 강화하기
    /// </summary>
    public void ItemUpgrade()
    {
        ObjActive(5);
    }
    /// <summary>
    /// 아이템 강화버튼
    /// </summary>
    public void ItemUpgradeComplete()
    {
        ObjActive(6);
    }
    /// <summary>
    /// 메인으로
    /// </summary>
    public void LobbyGo()
    {
        ObjActive(7);
    }
    /// <summary>
    /// 스테이지 선택
    /// </summary>
    public void StageSelect()
    {
        ObjActive(8);
    }
    /// <summary>
    /// 게임시작
    /// </summary>
    public void GameStart()
    {
        ObjActive(9);
        PlayerPrefs.SetString("TUTORIAL_PLAY", "Y");
        KZTutorialLobby.isTutorial = false;
        isEnchant = false;
        KZPlayerData.GetInstance().Save();
    }
}
