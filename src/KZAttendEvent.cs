/*
 * Runs the daily attendance reward panel. CheckAttendEvent compares today's date string with the
 * one saved in PlayerPrefs and opens the panel when they differ. Opening loads the reward table
 * for the player's rotation and marks each day as checked or blinded from the player's attend
 * list. Clk_Attend claims the first unclaimed day and grants the reward read back from that day's
 * slot. It saves the date, so later clicks that day only close the panel, and it refreshes the
 * lobby if one is found.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class KZAttendEvent : MonoBehaviour
{
    //Attend
    public Transform AttendEvent1Trs;
    public UILabel Title;
    public UILabel HelpTxt;
    
    KZPlayerData _playerData;
    KZLobby _lobby;
    
    /// <summary>
    /// Slots are indexed like _list, one per day, so the reward table must not have more entries
    /// than AttendDays.
    /// </summary>
    public AttendEvent1UI[] _attendEvent1UI = new AttendEvent1UI[KZPlayerData_Player.AttendDays];
    
    KZAttendEven1Data[] _list = new KZAttendEven1Data[KZPlayerData_Player.AttendDays]; 
    
    string today = string.Empty;
    string attendDate = string.Empty;
    
    public static KZAttendEvent _instance
    {
        get { return KZPopup.Instance.GetComponent<KZAttendEvent>(); }
    }
    
    // Use this for initialization
    void Awake()
    {
        AttendEvent1Trs.gameObject.SetActive(false);

        _playerData = KZPlayerData.GetInstance();
    }

    // Use this for initialization
    void Start()
    {

    }

    public void CheckAttendEvent()
    {
        // The date is kept as the string form of DateTime.Today; Clk_Attend and AddReword compare
        // and save this stored value without reading the clock again.
        today = System.DateTime.Today.ToString();
        
        attendDate = PlayerPrefs.GetString("AttendEventDate");
        
        if(today != attendDate)
        {
            Open_AttendEvent1();
        }
    }

    void Open_AttendEvent1()
    {
        KZPause._instance.CallBackProcess(LOBBY_TYPE.ATTEND1);
        
        Title.text = ZGLocalize.Text("ID_ATTEND_EVENT");
        HelpTxt.text = ZGLocalize.Text("ID_ATTEND_EVENT1_HELP");

        _list = ZGDataContainer.AttendEvent1Data(_playerData._player.AttendRotation);

        UpdateUI();

        AttendEvent1Trs.gameObject.SetActive(true);
    }

    void UpdateUI()
    {
        for(int i = 0; i < _list.Length; i++)
        {
            _attendEvent1UI[i].Reward.spriteName = _list[i].Type.ToString();
            _attendEvent1UI[i].Quan.text = _list[i].Quan.ToString();
            
            // Day numbers start at 1, so slot 0 shows day 1.
            CheckAttend(_attendEvent1UI[i], i + 1);
        }
    }

    void CheckAttend(AttendEvent1UI ui, int day)
    {
        for(int i = 0; i < _playerData._player.AttendList.Length; i++)
        {
            // Matches by the Day field rather than by position; a day with no matching entry
            // leaves its slot as it already was.
            if(_playerData._player.AttendList[i].Day == day)
            {
                if(_playerData._player.AttendList[i].isAttend)
                {
                    ui.Blind.gameObject.SetActive(false);
                    ui.Check.gameObject.SetActive(true);
                    // Days already claimed show the check without playing its scale tween.
                    ui.Check.GetComponent<TweenScale>().enabled = false;
                }
                else
                {
                    ui.Blind.gameObject.SetActive(true);
                    ui.Check.gameObject.SetActive(false);
                }
            }
        }
    }

    public void Clk_Attend()
    {
        bool isAttended = false;
        
        attendDate = PlayerPrefs.GetString("AttendEventDate");
        
        if(today != attendDate)
        {
            for (int i = 0; i < _playerData._player.AttendList.Length; i++)
            {
                // Claims the first unclaimed entry and treats index i as day i+1; for example,
                // with entries 0 and 1 claimed, day 3 is set and slot 2's reward is granted.
                if (!_playerData._player.AttendList[i].isAttend)
                {
                    int day = i + 1;
                    
                    _playerData._player.SetAttend1(day);
                    
                    _attendEvent1UI[i].Blind.gameObject.SetActive(false);
                    _attendEvent1UI[i].Check.gameObject.SetActive(true);
                    
                    // Reward type and amount are read back from the sprite name and label that
                    // UpdateUI filled, so the label must still hold a plain integer.
                    AddReword(_attendEvent1UI[i].Reward.spriteName, int.Parse(_attendEvent1UI[i].Quan.text));
                    
                    isAttended = true;
                    
                    return;
                }
            }
            
            // Reached only when no entry was unclaimed, because a claim returns early; the panel
            // then just closes.
            if(!isAttended)
            {
                AttendEvent1Trs.gameObject.SetActive(false);
            }
        }
        else
        {
            AttendEvent1Trs.gameObject.SetActive(false);
        }
    }

    void AddReword(string rewordType, int cnt)
    {
        enumKZSellType type = _playerData.ReturnSellType(rewordType);
        
        _playerData.TakeIngredient(type, cnt);
        
        // Saving the date here sends the next Clk_Attend on the same day to the close-only branch.
        PlayerPrefs.SetString("AttendEventDate", today);
        
        if (_lobby == null)
        {
            // The lobby is found by name once and cached; without it the top bar, reward pop-up
            // and achievement check are skipped, but the reward is still granted and saved.
            _lobby = GameObject.Find("UI Root").GetComponent<KZLobby>();
        }

        if (_lobby != null)
        {
            _lobby.TopBarUpdate();
            
            StartCoroutine(RewordPopUp(rewordType, cnt));
            
            _lobby._lobbyUI.CheckAchievement();
        }
        
        _playerData.Save();
    }
    
    IEnumerator RewordPopUp(string rewordType, int cnt)
    {
        // Waits 0.9 seconds before showing the reward prefab.
        yield return new WaitForSeconds(0.9f);
        
        _lobby.CreateRewordPrefab(_playerData.ReturnSellType(rewordType), cnt);
    }
}

[System.Serializable]
public class AttendEvent1UI
{
    public UISprite Reward;
    public UILabel Quan;
    public UISprite Check;
    public UISprite Blind;
}
