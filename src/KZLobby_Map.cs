/*
 * Runs the lobby map screen. A map of ten stages is shown with three boss sprites that slide
 * between the left, center and right anchors, plus a popup for picking a stage's difficulty level
 * before play. MapStageUpdate rebuilds the screen for a given map: it works out openStage, toggles
 * the arrows, recreates the boss sprites and draws each stage slot through StageUISetting.
 * OpenPopUp, SelectLevel and StageLevelLineSetting set selectedMap, selectedStage and
 * selectedLevel. RewordSetting and GoToPlay read them, and selectedLevel 0 means no level is
 * chosen and blocks play.
 */
using System;
using System.Text;
using UnityEngine;

[Serializable]
public class KZLobby_Map : KZLobby_Base
{
    //=========================================================================================//
    // 어트리뷰트                                                                                  
    //=========================================================================================//
    #region Properties
    public StageUISet[] StageUI = new StageUISet[10];

    public Transform StagePopTrans;

    public UISprite TitleBoss;
    public UILabel TitleName;
    public UISprite PrevButton;     // 좌 스테이지 이동
    public UISprite NextButton;     // 우 스테이지 이동

    private Transform centerObj;    // 현재 보스 오브젝트
    private Transform leftObj;      // 다음 보스 오브젝트
    private Transform rightObj;     // 이전 보스 오브젝트
    public Transform centerTrs;     // 가운데 트랜스폼
    public Transform leftTrs;       // 왼쪽 트랜스폼
    public Transform rightTrs;      // 오른쪽 트랜스폼

    public StagePopUpUISet stagePopupUI;
    private int selectedMap;        // 초기화 값 0  , 선택된 맵의 번호.
    private int selectedStage;      // 초기화 값 0  , 선택된 스테이지의 번호.
    private int selectedLevel;      // 초기화 값 0  , 선택된 스테이지 난이도의 번호.

    /// <summary>
    /// Stages numbered up to openStage can be opened, and 0 locks all ten. MapStageUpdate sets it
    /// and OpenPopUp checks it.
    /// </summary>
    private int openStage;          // 열러있는 최대 스테이지

    public UILabel timeLimitLabel;
    public UILabel normalLabel;
    public UILabel hardLabel;
    public UILabel hellLabel;
    public UILabel rewordLabel;
    public UILabel goLabel;
    #endregion

    #region Method
    //=========================================================================================//
    // 메소드                                                                                      
    //=========================================================================================//
    public override void Init()
    {
        Close();
        ClosePopUp();   // 맵선택에서만 사용되고 LobbyManger에서 싱글톤화 되지 않은 상태이기 때문에 여기서 init 해준다.
    }
    //=========================================================================================//
    public override void Start()
    {
        // Clears the selection so that a level chosen on an earlier visit cannot let GoToPlay go
        // ahead.
        selectedMap = 0;
        selectedStage = 0;
        selectedLevel = 0;

        GetPlayerData();    // PlayerCharacter 참조 시작.

        // Variation 0 means no slide, and the center boss shows the map itself.
        MapStageUpdate(_character.CurrentMap, 0);
        KZPause._instance.CallBackProcess(LOBBY_TYPE.MAP);
    }
    //=========================================================================================//
    public override void End()
    {
        KZUIEffect.instance.AllEffectDestroy();
    }
    //=========================================================================================//
    /// <summary>
    /// 스테이지 를 구성한다.
    /// </summary>
    /// <param name="map">스테이지 id</param>
    ///  <param name="variation">variation -1 좌,+1 우</param>
    public void MapStageUpdate(int map, int variation)
    {
        // LastMap and LastStage hold the furthest progress; the map currently shown is kept
        // separately in CurrentMap.
        int CharMap = _character.LastMap;
        int CharStage = _character.LastStage;
        // 맵 이동 스테이지 변수 선언
        if (map == 1)
        {
            openStage = 1;         // 맵이 1일때는 무조건 1번 스테이지 까지 열 수 있도록
        }
        else if (map > CharMap)      // 현재 보여지는 맵이 캐릭터 맵보다 큰경우는
        {                        //다음 맵으로 이동했을 경우일 때
            // Moving past LastMap opens stage 1 only if LastStage is 10. For example, LastMap 3,
            // LastStage 10 and map 4 give openStage 1; the save-data loop below can raise it
            // further.
            if (CharStage == 10)   // 그 전 맵을 클리어 했는지 를 체크한다.
            {
                openStage = 1;
            }
            else
            {
                openStage = 0;      // 클리어 안했으면 스테이지 버튼은 모두 잠겨있는 상태
            }
        }
        else
        {
            // Maps at or below LastMap start with everything locked and are opened only by the
            // clear flags in the loop below.
            openStage = 0;
        }

        // 맵 끝 확인
        if (map == 1)
        {
            // Map 1 hides Prev and map 22 hides Next. The block below then decides Next's
            // visibility again in every case.
            PrevButton.gameObject.SetActive(false);
        }
        else if (map == 22)
        {
            NextButton.gameObject.SetActive(false);
        }
        else
        {
            PrevButton.gameObject.SetActive(true);
            NextButton.gameObject.SetActive(true);
        }
        // Next is shown only when a later map is already reached, or when this is the reached map,
        // its stage 10 is reached and it is not map 22.
        if (map < CharMap)       // 캐릭터 맵이 보여지는 맵보다 클 때 앞으로 
        {
            NextButton.gameObject.SetActive(true);
        }
        else if (map == CharMap && CharStage == 10 && map != 22) // 캐릭터 현재 맵이고 스테이지10인데 그 맵이 마지막맵이 아닐때 
        {
            NextButton.gameObject.SetActive(true);
        }
        else       //버튼을 비활성 시킨다.
        {
            NextButton.gameObject.SetActive(false);
        }
        // Stores the shown map so that OpenPopUp and GoToPlay read it later.
        _character.CurrentMap = map;    //캐릭터 맵을 현재 맵으로 세팅
        string subfixStr = string.Empty;
        // 보스 이미지 로드 as성별
        if (map > 20)
        {
            // Only maps above 20 pick their boss sprite by character type, through the suffix.
            if (_playerData.PlayerCharacterType == enumKZCHARACTER.ZAG)
            {
                subfixStr = "_zag";
            }
            else
            {
                subfixStr = "_zig";
            }
        }
        Transform bossObjPrefs = ZGDataContainer.GetPrefab("Lobby_Map_Boss");   //보스 프리팹을 가져온다.
        // Every call destroys the anchors' old children and makes three fresh boss instances from
        // the prefab.
        centerObj = BossObjCreate(centerTrs, bossObjPrefs);
        leftObj = BossObjCreate(leftTrs, bossObjPrefs);
        rightObj = BossObjCreate(rightTrs, bossObjPrefs);
        // The center shows the map being left. Going right from map 4 to map 5 (variation 1),
        // center gets map_boss4 and slides left, while the right instance with map_boss5 slides to
        // the center.
        centerObj.GetComponent<UISprite>().spriteName = "map_boss" + (map + (variation * (-1))) + subfixStr;
        leftObj.GetComponent<UISprite>().spriteName = "map_boss" + map + subfixStr;
        rightObj.GetComponent<UISprite>().spriteName = "map_boss" + map + subfixStr;
        //좌우 버튼 이펙트
        BossSlideEffect(variation);
        //타이틀 네임 셋팅
        TitleName.text = ZGLocalize.Text("ID_MAP_NAME" + map);
        // GetMap takes a zero-based index. When it returns null, there is no save data for the map
        // and the stage slots keep whatever they showed before.
        _map = _character.GetMap(map - 1);  //_map을 선택된 맵으로 설정
        if (_map != null)   // Save Data에 Map이 있을 경우
        {
            // Each cleared stage raises openStage to the next stage. With stages 1–3 cleared,
            // stage 4 is drawn as the newest open stage and stages 5–10 as locked; with stage 10
            // cleared, openStage becomes 11 and every stage shows its clear sprite.
            for (int i = 1; i <= KZSvMap.STAGE_COUNT; i++)   // 1 ~ 10 스테이지까지 상태를 표시해준다.
            {
                _stage = _map.GetStage(i - 1);
                if (_stage.Clear)
                {
                    openStage = i + 1;
                }
                StageUISetting(map, _stage, i, openStage);
            }
        }
    }
    //=========================================================================================//
    // 보스 오브젝트 관련 메소드들 
    //=========================================================================================//
    private Transform BossObjCreate(Transform trs, Transform prefsTrs)
    {
        // Unity's Destroy takes effect at the end of the frame, so the old children still exist
        // briefly next to the new instance.
        foreach (Transform child in trs)
        {
            GameObject.Destroy(child.gameObject);
        }
        return KZUTIL.Instantiate<Transform>(prefsTrs, trs);
    }
    private void BossSlideEffect(int variation)
    {
        // Variation 1 moves center to the left anchor and the right instance to the center, and -1
        // mirrors that. Any other value, such as 0 from Start, leaves all three instances still.
        if (variation == 1)     // right를 눌렀을 떄
        {
            centerObj.GetComponent<TweenTransform>().from = centerTrs;
            centerObj.GetComponent<TweenTransform>().to = leftTrs;
            rightObj.GetComponent<TweenTransform>().from = rightTrs;
            rightObj.GetComponent<TweenTransform>().to = centerTrs;

            // ResetToBeginning before enabling restarts the tween from its from anchor, even if it
            // ran before.
            centerObj.GetComponent<TweenTransform>().ResetToBeginning();
            centerObj.GetComponent<TweenTransform>().enabled = true;
            rightObj.GetComponent<TweenTransform>().ResetToBeginning();
            rightObj.GetComponent<TweenTransform>().enabled = true;
        }
        else if (variation == -1) // left를 눌렀을 때
        {
            centerObj.GetComponent<TweenTransform>().from = centerTrs;
            centerObj.GetComponent<TweenTransform>().to = rightTrs;
            leftObj.GetComponent<TweenTransform>().from = leftTrs;
            leftObj.GetComponent<TweenTransform>().to = centerTrs;

            centerObj.GetComponent<TweenTransform>().ResetToBeginning();
            centerObj.GetComponent<TweenTransform>().enabled = true;
            leftObj.GetComponent<TweenTransform>().ResetToBeginning();
            leftObj.GetComponent<TweenTransform>().enabled = true;
        }
    }
    //=========================================================================================//
    void StageUISetting(int map, KZSvStage stage, int stageNum, int openStage)
    {
        string stagespr = string.Empty;     // 현재 스테이지 스프라이트
        int grade = stage.StageStep;     // 현재 스테이지 등급
        int starGrade = 0;
        Color stageColor = Color.white;         // 현재 스테이지 컬러 
        bool stagenumSwitch = true;         // 현재 스테이지의 번호 스위치

        if (stage != null)
        {
            //등급 생성                
            starGrade = stage.Grade;
            // On the newest open stage, the unlock effect plays once per map and stage pair,
            // because the pair is stored as a joined string in PlayerPrefs "OpenStage". Map 3
            // stage 4 is stored as "34".
            if (openStage == stageNum)  // openStage까지 켜저있는 상태 (최종 오픈된 스테이지)
            {
                stagespr = "default_stage";
                string openStagePref = PlayerPrefs.GetString("OpenStage");
                if (openStagePref != (map.ToString() + openStage.ToString()))
                {
                    PlayerPrefs.SetString("OpenStage", map.ToString() + openStage.ToString());
                    KZUIEffect.instance.StageUnLock(StageUI[stageNum - 1].Stage.transform);
                }
            }
            else if (openStage < stageNum)     // 오픈되지 않은 스테이지 잠긴 상태
            {
                stagespr = "lock_stage";
                stageColor = Color.gray;
                stagenumSwitch = false;
            }
            else if (stageNum == 5)            // 5번 스테이지 시간제한
            {
                stagespr = "clear_time" + grade;
            }
            else if (stageNum == 10)           // 10번 스테이지 보스전
            {
                stagespr = "clear_boss" + grade;
            }
            else                                // 나머지 스테이지
            {
                stagespr = "clear_normal" + grade;
            }
            StageUI[stageNum - 1].Stage.spriteName = stagespr;
            StageUI[stageNum - 1].Stage.color = stageColor;
            if (StageUI[stageNum - 1].stageNum != null)
            {
                StageUI[stageNum - 1].stageNum.gameObject.SetActive(stagenumSwitch);
            }
            // 등급 생성
            for (int i = 0; i < StageUI[stageNum - 1].GradeStar.Length; i++)
            {
                // Stars below Grade are filled and the rest are empty. Grade 3 on five stars fills
                // indexes 0–2.
                if (i < starGrade)
                {
                    StageUI[stageNum - 1].GradeStar[i].spriteName = "stage_star";
                }
                else
                {
                    StageUI[stageNum - 1].GradeStar[i].spriteName = "stage_star2";
                }
            }
            // Stages 5 and 10 replace their number text with localized labels, which needs a
            // UILabel on the stageNum transform.
            if (stageNum == 5)
            {
                StageUI[stageNum - 1].stageNum.GetComponent<UILabel>().text = ZGLocalize.Text("ID_SPECIAL");
            }
            if (stageNum == 10)
            {
                StageUI[stageNum - 1].stageNum.GetComponent<UILabel>().text = ZGLocalize.Text("ID_BOSS");
            }
        }
    }
    //=========================================================================================//
    // 스테이지 레벨 선택 팝업구문
    //=========================================================================================//
    public void OpenPopUp(int stage)
    {
        //라벨 연결
        timeLimitLabel.text = ZGLocalize.Text("ID_TIME_LIMIT");
        normalLabel.text = ZGLocalize.Text("ID_NORMAL");
        hardLabel.text = ZGLocalize.Text("ID_HARD");
        hellLabel.text = ZGLocalize.Text("ID_HELL");
        rewordLabel.text = ZGLocalize.Text("ID_EXPECTED_REWORD");
        goLabel.text = ZGLocalize.Text("ID_GO");
        //팝업 컨트롤
        int CharMap = _character.CurrentMap;
        _character.CurrentStage = stage;
        KZSvStage CharStage = _map.GetStage(stage - 1);

        // Only stages up to openStage open the popup. CurrentStage is set above even when the
        // request is refused.
        if (openStage >= stage)
        {
            StagePopTrans.gameObject.SetActive(true);
            StagePopUpUISetting(CharMap, stage, CharStage);
            KZPause._instance.CallBackProcess(LOBBY_TYPE.STAGE);
        }
        else
        {
            return;
        }
    }
    //=========================================================================================//
    void StagePopUpUISetting(int map, int stageNum, KZSvStage stageInfo)
    {
        int step = stageInfo.LevelStep;     // 클리어한 레벨 단계
        int starGrade = stageInfo.Grade;      // 경험치 획득

        // The selection is cleared before it is set. StageLevelLineSetting below picks the level
        // again, or leaves it at 0.
        selectedMap = 0;
        selectedStage = 0;
        selectedLevel = 0;
        stagePopupUI.TimeLimit.text = "0:00";

        selectedMap = map;
        selectedStage = stageNum;

        stagePopupUI.Stage.text = map + " - " + stageNum;    // 스테이지 스테이지

        for (int i = 0; i < stagePopupUI.Star.Length; i++)     // 등급 스테이지
        {
            if (i < starGrade)
            {
                stagePopupUI.Star[i].spriteName = "stage_star";
            }
            else
            {
                stagePopupUI.Star[i].spriteName = "stage_star2";
            }
        }

        for (int i = 0; i < stagePopupUI.StageLevel.Length; i++)      // 요일 카드 스테이지
        {
            // Level icons up to and including index step are unlocked. Step 1 unlocks levels 1 and
            // 2 and locks level 3.
            if (i <= step)
            {
                stagePopupUI.StageLevel[i].spriteName = "level_normal" + (i + 1);
            }
            else
            {
                stagePopupUI.StageLevel[i].spriteName = "level_lock" + (i + 1);
            }
        }
        // Preselects the line at index step, the next level after the cleared ones. When step is
        // at least the number of lines (e.g. 3 with three lines), nothing is selected, so
        // RewordSetting hides every reward and GoToPlay asks for a level.
        StageLevelLineSetting(step);
        RewordSetting(map, stageNum);
    }
    void StageLimitTimeSetting()
    {
        // Turns a time limit in seconds into m:ss; for example, 125 gives "2:05".
        int timeLimit = (int)ZGDataContainer.GetTimeData(selectedMap, selectedStage, (enumStageLevel)selectedLevel);
        int min = timeLimit / 60;
        int sec = timeLimit % 60;
        stagePopupUI.TimeLimit.text = min + ":" + sec.ToString("D2");
    }
    void StageLevelLineSetting(int step)
    {
        for (int i = 0; i < stagePopupUI.StageLevelLine.Length; i++)     // 스테이지 레벨 표시
        {
            // Only the line at index step is shown. selectedLevel is one-based, so index 0 becomes
            // level 1, and it is also stored on CurrentStageLevel.
            if (i == step)
            {
                stagePopupUI.StageLevelLine[i].gameObject.SetActive(true);
                selectedLevel = i + 1;
                _character.CurrentStageLevel = selectedLevel;
                if (KZUIEffect.instance != null)
                {
                    KZUIEffect.instance.StageLevelSelected(stagePopupUI.StageLevelLine[i].transform);
                }
                StageLimitTimeSetting();
                ZGSoundMgr.PlaySound("Button_click");
            }
            else
            {
                stagePopupUI.StageLevelLine[i].gameObject.SetActive(false);
            }
        }
    }
    void RewordSetting(int map, int stageNum)
    {
        //팝업 UI 리워드 라벨 가져오기.
        UISprite spriteObj = null;
        UILabel textObj = null;
        tagKZRewardData[] reward = ZGDataContainer.GetRewardData(map, stageNum);
        // 리워드 세팅 전 초기화
        for (int i = 0; i < stagePopupUI.Reword.Length; i++)
        {
            stagePopupUI.Reword[i].gameObject.SetActive(false);
        }
        // Every reward slot is hidden before this check, so with no level chosen the popup shows
        // no rewards.
        if (selectedLevel == 0)     // 난이도가 선택되어 있지 않으면 리워드 라벨을 초기화 하고 return한다.
        {
            return;
        }
        int resultCount = 0;    // 순회 카운트
        for (int i = 0; i < reward.Length; i++)
        {
            // Levels 1–3 query GetValueToStar with 3, 4 and 5. Rewards of zero or less are
            // skipped, so the shown slots pack from slot 0, and the number of positive rewards
            // must fit in Reword.
            int value = reward[i].GetValueToStar(selectedLevel + 2);    // 1~3*등급(별)*2 = 지급양
            if (value > 0)
            {
                stagePopupUI.Reword[resultCount].gameObject.SetActive(true);
                spriteObj = KZLobby_Base.kzlobby.GetChildObj(stagePopupUI.Reword[resultCount].transform, "Sprite").GetComponent<UISprite>();
                textObj = KZLobby_Base.kzlobby.GetChildObj(stagePopupUI.Reword[resultCount].transform, "Label").GetComponent<UILabel>();
                spriteObj.spriteName = reward[i]._type.ToString();
                // Only the EXP icon is resized to its sprite's native pixel size.
                if (reward[i]._type == enumKZSellType.EXP)  //원본 이미지 사용을 위해 맵핑.
                {
                    spriteObj.MakePixelPerfect();
                }
                textObj.text = reward[i].GetValueToStar(selectedLevel + 2).ToString();
                resultCount++;
            }
        }
    }
    public void SelectLevel(int level)
    {
        // A level is allowed up to LevelStep + 1, matching the unlocked icons; LevelStep 1 allows
        // levels 1 and 2. The one-based level becomes a line index.
        KZSvStage stage = _map.GetStage(selectedStage - 1);
        int stageLevel = stage.LevelStep;
        if (level <= (stageLevel + 1))
        {
            StageLevelLineSetting(level - 1);
            RewordSetting(selectedMap, selectedStage);
        }
        else
        {
            return;
        }
    }
    public void ClosePopUp()
    {
        // Closing also removes every UI effect, including the level-selection and unlock effects.
        StagePopTrans.gameObject.SetActive(false);
        if (KZUIEffect.instance != null)
        {
            KZUIEffect.instance.AllEffectDestroy();
        }
    }
    #endregion

    #region Events
    //=========================================================================================//
    // 메소드 - 이벤트 함수                                                                                  
    //=========================================================================================//
    public void GoToPlay()
    {
        // Play needs a chosen level; without one, a popup message is shown instead.
        if (selectedLevel == 0)
        {
            KZLobby_Base.kzlobby.PopUpMessageOpen(enumKZPOPUPTYPE.NOT_SELECTED_LEVEL);
            return;
        }
        KZPause._instance.CallBackProcess(LOBBY_TYPE.NONE);

        //플레이 씬 load.
        int map = KZPlayerData.GetInstance().PlayerCharacter.CurrentMap;
        int stage = KZPlayerData.GetInstance().PlayerCharacter.CurrentStage;
        if (!KZCartoon.IsCartoon_In(map, stage))
        {
            KZLoading.LoadLevel("PlayScene", null, 1f);
        }
        else
        {
            KZCartoon.CartoonPlay(map, stage);
        }
    }

    #endregion
}
