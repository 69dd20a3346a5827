/*
 * Drives the lobby achievement screen. Init closes the panel and caches the KZAchieveGrid found on
 * achieveGridTrans. Start loads the player data, copies the character's totalGradeCount into the
 * "A033" achievement's count, fills the grid and sets the title. achieveUISetting turns one
 * achievement's clear step and received step into its three step icons, reward button, reward
 * icon, description and progress text. rewordReceived maps a grid row's transform to its UI set
 * and runs that setting again.
 */
using System;
using UnityEngine;

[Serializable]
public class KZLobby_Achievement : KZLobby_Base
{
    //=========================================================================================//
    // 어트리뷰트                                                                                  
    //=========================================================================================//
    #region Properties
    public Transform achieveGridTrans;
    public UILabel title;

    private KZAchieveGrid achieveGrid;     //KZAchieveGrid 컴포넌트를 갖는다.
    #endregion

    #region Method
    //=========================================================================================//
    // 메소드                                                                                      
    //=========================================================================================//
    public override void Init()
    {
        Close();

        // The lookup runs only while the cache is empty. Start calls achieveGrid.InitItem with no
        // null check, so it needs this lookup to have found the component.
        if (achieveGrid == null && achieveGridTrans != null)
        {
            achieveGrid = achieveGridTrans.GetComponent<KZAchieveGrid>();
        }
    }
    //=========================================================================================//
    public override void Start()
    {
        GetPlayerData();

        // 업적 중 정복자 카운트 넘기기
        for (int i = 0; i < _character._achieveList.Length; i++)
        {
            // The checks on the entry and its data skip empty slots. The count is overwritten
            // before the grid is filled, so that row shows the live value.
            if (_character._achieveList[i] != null && _character._achieveList[i].data != null && _character._achieveList[i].data.CODE.Equals("A033"))
            {
                _character._achieveList[i].Count = KZPlayerData.GetInstance().PlayerCharacter.totalGradeCount;
            }
        }
        achieveGrid.InitItem(_character, _character._achieveList);

        KZPause._instance.CallBackProcess(LOBBY_TYPE.ACHIEVE);

        title.text = ZGLocalize.Text("ID_ACHIVE");
    }
    //=========================================================================================//
    public override void End()
    {
        KZUIEffect.instance.AllEffectDestroy();
    }
    //=========================================================================================//
    public void rewordReceived(Transform obj, KZSvAchievement _achieve)
    {
        achieveUISetting(achieveGrid.MappingUI(obj), _achieve);
    }
    //=========================================================================================//
    public void achieveUISetting(AchieveUISet achieveUI, KZSvAchievement achieveData)
    {
        string code = achieveData.data.CODE;
        int step = achieveData.ClearStep(code);
        int receiveStep = achieveData.ReceiveStep;
        string rewordType = achieveData.RewordType(code);

        bool clear = false;
        bool receive = false;
        int descNum = 2;
        // Each achievement has three steps. clear means all three are cleared and rewarded;
        // receive means more steps are cleared than rewarded. For example, step 2 with receiveStep
        // 1 gives an active button. Equal values below 3 leave both flags false.
        if (step >= 3 && receiveStep >= 3)      // 모든 리워드를 획득했을경우
        {
            clear = true;
        }
        else if (step > receiveStep)            // 현재 리워드가 남아있는 경우
        {
            receive = true;
        }

        achieveUI.Code.text = code;

        // Icon i gets its own sprite CODE_(i+1) only when step i is cleared and i <= receiveStep;
        // otherwise it gets CODE_0. For step 2 and receiveStep 0, icons 0, 1 and 2 become CODE_1,
        // CODE_0 and CODE_0. Achieve needs at least three entries.
        for (int i = 0; i < 3; i++)
        {
            if (i < step)
            {
                if (i <= receiveStep)
                {
                    achieveUI.Achieve[i].spriteName = achieveData.data.CODE + "_" + (i + 1);
                }
                else
                {
                    achieveUI.Achieve[i].spriteName = achieveData.data.CODE + "_" + 0;
                }
            }
            else
            {
                achieveUI.Achieve[i].spriteName = achieveData.data.CODE + "_" + 0;
            }
        }

        string typeSprite = string.Empty;   // 현재 획득할 수 있는 리워드 타입 스프라이트
        string typeColor = string.Empty;    // 현재 획득할 수 있는 리워드 버튼 타입
        string typeText = string.Empty;     // 현재 획득할 수 있는 리워드 타입 텍스트
        bool card = false;
        // Reward types other than COIN, GEM and the default are treated as cards. Any unlisted
        // type falls back to the coin look.
        switch (rewordType)
        {
            case "COIN":
                typeSprite = "COIN";
                typeColor = "button_yellow1";
                typeText = ZGLocalize.Text("ID_COIN");
                break;
            case "GEM":
                typeSprite = "GEM";
                typeColor = "button_blue";
                typeText = ZGLocalize.Text("ID_GEM");
                break;
            case "WE01":
                typeSprite = "WE01";
                typeColor = "button_yellow1";
                typeText = ZGLocalize.Text("ID_WE01");
                card = true;
                break;
            case "WE02":
                typeSprite = "WE02";
                typeColor = "button_yellow1";
                typeText = ZGLocalize.Text("ID_WE02");
                card = true;
                break;
            case "HE01":
                typeSprite = "HE01";
                typeColor = "button_yellow1";
                typeText = ZGLocalize.Text("ID_HE01");
                card = true;
                break;
            case "HE02":
                typeSprite = "HE02";
                typeColor = "button_yellow1";
                typeText = ZGLocalize.Text("ID_HE02");
                card = true;
                break;
            case "AR01":
                typeSprite = "AR01";
                typeColor = "button_yellow1";
                typeText = ZGLocalize.Text("ID_AR01");
                card = true;
                break;
            case "AR02":
                typeSprite = "AR02";
                typeColor = "button_yellow1";
                typeText = ZGLocalize.Text("ID_AR02");
                card = true;
                break;
            case "ZERO":
                typeSprite = "ZERO";
                typeColor = "button_yellow1";
                typeText = ZGLocalize.Text("ID_ZERO");
                card = true;
                break;
            default:
                typeSprite = "COIN";
                typeColor = "button_yellow1";
                typeText = ZGLocalize.Text("ID_COIN");
                break;
        }

        // The tint is reset on every call because the disabled card branch below grays it, and a
        // row's UI set can be set again later.
        achieveUI.RewordType.color = Color.white;

        if (receive)        // 리워드가 활성화 되어야하는 상태
        {
            achieveUI.RewordButton.spriteName = typeColor;
            achieveUI.RewordType.spriteName = typeSprite;
        }
        else               // 리워드가 비활성화 되어야하는 상태
        {
            // When there is no reward to take, card icons keep their sprite and are grayed by
            // color, while coin and gem icons switch to the sprite name with "2" appended.
            achieveUI.RewordButton.spriteName = "button_gray";
            if (card)
            {
                achieveUI.RewordType.spriteName = typeSprite;
                achieveUI.RewordType.color = Color.gray;
            }
            else
            {
                achieveUI.RewordType.spriteName = typeSprite + "2";
            }
        }

        if (clear)          // 모든 리워드 획득 상태
        {
            // descNum is fixed at 2, so a finished achievement always shows the description of its
            // last step.
            achieveUI.Desc.text = ZGLocalize.Text(achieveData.data.TEXT[descNum]);

            achieveUI.Count.text = ZGLocalize.Text("ID_ACHIEVE_COMPLETE");
            achieveUI.RewordLabel.gameObject.SetActive(false);
            achieveUI.Reword.gameObject.SetActive(false);
            achieveUI.RewordButton.gameObject.SetActive(false);
            achieveUI.RewordType.gameObject.SetActive(false);
        }
        else                // 진행중인 상태
        {
            // In progress, both the description and the target count are read at index
            // receiveStep, the next reward to claim. The count then reads, for example, "7 / 10".
            achieveUI.Desc.text = ZGLocalize.Text(achieveData.data.TEXT[receiveStep]);

            achieveUI.Count.text = achieveData.Count + " / " + achieveData.DBData(code).COUNT[receiveStep];

            achieveUI.Reword.text = achieveData.RewordCoin(code).ToString();
            // The label reuses Reword's text, so Reword has to be filled first.
            achieveUI.RewordLabel.text = typeText + " + " + achieveUI.Reword.text;
        }
    }

    #endregion

    #region Events
    //=========================================================================================//
    // 메소드 - 이벤트 함수                                                                             
    //=========================================================================================//
    public void Clk_SocialAchievement()
    {
        // Opens the platform achievement list through Allerio.GooglePlayGame.
        Allerio.GooglePlayGame.ShowAchivement();
    }
    #endregion
}
