/*
 * Shows the daily or weekly mission list and pays out rewards. Open_Quest registers the back-key
 * handler, localizes headings, fills the grid from the given quest array and keeps that array for
 * reward lookups. questUISetting renders one row's text, button state, reward and progress.
 * Receive_Reword maps a clicked row back to quests by the type text on the row; for a cleared,
 * unclaimed quest it marks it received, grants the reward, counts daily completions and spawns a
 * reward effect in the lobby. Clk_Back hides the panel, refreshes lobby achievements and saves
 * player data.
 */
using UnityEngine;

public class KZQuest : MonoBehaviour 
{

    public static KZQuest _instance
    {
        get
        {
            return KZPopup.Instance.GetComponent<KZQuest>();
        }
    }

    public UILabel Title;
    public Transform QuestTrs;
    public Transform QuestGridTrans;
    public UISprite dayMissionBt;
    public UISprite weekMissionBt;
    public UILabel dayMissionLb;
    public UILabel weekMissionLb;
    
    KZSvQuest[] _questList;
    KZPlayerData _playerData;

    /// <summary>
    /// Found by name on the first Open_Quest and used by Receive_Reword and Clk_Back, so those need
    /// the panel to have been opened first.
    /// </summary>
    KZLobby _kzlobby;

    // Use this for initialization
    void Awake ()
    {
        QuestTrs.gameObject.SetActive(false);        
    }

    void Start()
    {
        _playerData = KZPlayerData.GetInstance();        
    }

    public void Open_Quest(KZSvQuest[] questList)
    {
        KZPause._instance.CallBackProcess(LOBBY_TYPE.QUEST);
        Title.text = ZGLocalize.Text("ID_MISSION");
        dayMissionLb.text = ZGLocalize.Text("ID_MISSION_D");
        weekMissionLb.text = ZGLocalize.Text("ID_MISSION_W");

        if (_kzlobby == null)
        {
            _kzlobby = GameObject.Find("UI Root").GetComponent<KZLobby>();
        }

        QuestTrs.gameObject.SetActive(true);
        // The grid is filled from the new array, and _questList is then switched to it so reward
        // clicks search the list now on screen.
        QuestGridTrans.GetComponent<KZQuestGrid>().InitQuestItem(questList);

        _questList = null;
        _questList = questList;
    }

    public void questUISetting(QuestUISet questUI, KZSvQuest questData)
    {     
        string questDesc = string.Empty;
        questUI.QuestType.text = questData.Type;
        // Template chosen by quest type: {0} becomes the target count and {m} the localized
        // monster name, so a target of 5 fills {0} as 5.
        questDesc = ZGLocalize.Text("ID_QST_" + questData.Type);
        questDesc = questDesc.Replace("{0}", questData.TargetCount.ToString());
        questDesc = questDesc.Replace("{m}", ZGLocalize.Text("ID_" + questData.MonsterId));
        questUI.QuestDesc.text = questDesc;
        
        // Three states: not cleared shows gray in-progress, cleared but unclaimed shows yellow
        // receive, claimed shows gray complete with the check mark visible.
        if (questData.isClear == false)
        {
            questUI.Button.spriteName = "button_gray";
            questUI.ButtonLabel.text = ZGLocalize.Text("ID_IN_PROGRESS");
            questUI.Check.alpha = 0;
        }
        else
        {            
            if(questData.isReceive == false)
            {
                questUI.Button.spriteName = "button_yellow1";
                questUI.ButtonLabel.text = ZGLocalize.Text("ID_REWORD_RECEIVE");
                questUI.Check.alpha = 0;
            }
            else
            {
                questUI.Button.spriteName = "button_gray";
                questUI.ButtonLabel.text = ZGLocalize.Text("ID_REWORD_COMPLETE");
                questUI.Check.alpha = 1;
            }            
        }
        
        questUI.Reword.spriteName = questData.RewordType;
        questUI.Quan.text = questData.RewordCnt.ToString();

        // Clamps the count in the quest data itself; with count 7 and target 5 it becomes 5, the
        // bar fills to 1.0 and the label reads 5/5.
        if(questData.Count > questData.TargetCount)
        {
            questData.Count = questData.TargetCount;
        }

        questUI.ProgressBar.GetComponent<UISprite>().fillAmount = (float)questData.Count / (float)questData.TargetCount;
        questUI.ProgressLabel.text = questData.Count + "/" + questData.TargetCount;

    }

    public void Receive_Reword(Transform trans)
    {
        QuestUISet questUI = QuestGridTrans.GetComponent<KZQuestGrid>().MappingUI(trans);
        
        // Rows are matched only by type text, so every claimable quest in the list with that type
        // is paid by one click.
        string type = questUI.QuestType.text;
        enumKZSellType _getSell = enumKZSellType.NONE;
        int _getQuan = 0;

        for(int i=0; i<_questList.Length; i++)
        {
            if(type == _questList[i].Type)
            {
                if(_questList[i].isClear == true && _questList[i].isReceive == false)
                {
                    _getSell = _playerData.ReturnSellType(_questList[i].RewordType);
                    _getQuan = _questList[i].RewordCnt;

                    _questList[i].isReceive = true;
                    questUISetting(questUI, _questList[i]);
                    _playerData.TakeIngredient(_getSell, _getQuan);
                    // Only quests whose Gubun is D add to the daily-quest counter.
                    if (_questList[i].Gubun == "D")
                    {
                        _playerData.PlayerCharacter.SetQuestAdd(QUEST_TYPE.DAILY_QUEST, null);
                    }

                    _kzlobby.CreateRewordPrefab(_getSell, _getQuan);
                }                
            }
        }
    }

    public void Clk_Day_Quest()
    {
        // Reopens the panel with the daily array, then highlights its tab.
        Open_Quest(_playerData.PlayerCharacter._dquestList);
        dayMissionBt.spriteName = "button_yellow1";
        weekMissionBt.spriteName = "button_gray";
        ZGSoundMgr.PlaySound("Button_click");
    }

    public void Clk_Week_Quest()
    {
        Open_Quest(_playerData.PlayerCharacter._wquestList);
        dayMissionBt.spriteName = "button_gray";
        weekMissionBt.spriteName = "button_yellow1";
        ZGSoundMgr.PlaySound("Button_click");
    }

    public void Clk_Back()
    {
        QuestTrs.gameObject.SetActive(false);
        _kzlobby._lobbyUI.CheckAchievement();
        // Player data is saved on close, after any rewards claimed while the panel was open.
        _playerData.Save();
        ZGSoundMgr.PlaySound("Button_click");
    }
}
