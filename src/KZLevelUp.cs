using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class KZLevelUp : MonoBehaviour 
{
    public static KZLevelUp _instance
    {
        get
        {
            return KZPopup.Instance.GetComponent<KZLevelUp>();
        }
    }

    public Transform LevelUpTrs;
    public Transform LevelUpTweenTrs;
    public UILabel LevelUpDesc;

    /// <summary>
    /// 함수 변수
    /// </summary>
    delegate void voidFunc();

    voidFunc _StabFunc;


    Vector3 pos = new Vector3();

    float dutationTime = 1f;
    
    // Use this for initialization
    void Awake()
    {
        LevelUpTrs.gameObject.SetActive(true);
        LevelUpTweenTrs.gameObject.SetActive(false);
        
    }

    // Update is called once per frame
    void Update()
    {
        if (_StabFunc != null)
        {
            _StabFunc();
        }
    }

    void Start()
    {
    }

    public static void Show_LevelUp()
    {
        _instance.LevelUpTweenTrs.gameObject.SetActive(true);
        _instance.TweenEffect(_instance.LevelUpTweenTrs.gameObject);
        _instance.LevelUpDesc.text = ZGLocalize.Text("ID_LEVEL_UP");
        ZGSoundMgr.PlaySound("Achievement");

        KZPlayerData.GetInstance().PlayerCharacter.SetAchievementAdd(ACHIVEMENT_TYPE.LEVELUP, "LevelupCharacter");
    }

    public void TweenEffect(GameObject obj)
    {
        TweenTransform[] componet = new TweenTransform[2];
        componet = obj.GetComponents<TweenTransform>();

        for (int i = 0; i < componet.Length; i++)
        {
            componet[i].enabled = true;
            componet[i].ResetToBeginning();
        }
    }

    public void MoveUp()
    {
        StartCoroutine(MoveUpStart());
    }

    IEnumerator MoveUpStart()
    {
        YieldInstruction yieldInstruction = new WaitForSeconds(3f);
        yield return yieldInstruction;

        _StabFunc = MoveUpExe;
        pos = LevelUpTweenTrs.transform.position;
        dutationTime = 1f;
        yield break;
    }

    void MoveUpExe()
    {
        dutationTime -= Time.deltaTime;

        if(dutationTime <= 0)
        {
            _StabFunc = Close;            
        }
        else
        {
            pos.y += 1.0f * Time.deltaTime;
            LevelUpTweenTrs.transform.position = pos;
        }

    }

    void Close()
    {
        LevelUpTweenTrs.gameObject.SetActive(false);
        _StabFunc = null;
    }

}
