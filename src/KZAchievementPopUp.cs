/*
 * Shows the mission and achievement completion pop-up. Each requested panel is switched on and its
 * tweens are restarted. Its label gets a localized title plus the count inserted into a shared
 * template. One sound plays if either panel opened. Other code reaches the component through
 * _instance, which looks it up on the KZPopup instance. Close_Ach_PopUp hides whichever panel
 * object a close button passes in.
 */
using System;
using UnityEngine;

public class KZAchievementPopUp : MonoBehaviour
{
    //AchPopUp
    public Transform AchPopUpTrs;
    //Mission
    public Transform MissionTrs;
    public Transform AchieveTrs;
    
    //TweenObj
    public Transform MissionTweenTrs;
    public Transform AchieveTweenTrs;
    
    //PopUp Desc
    public UILabel MissionDesc;
    public UILabel AchieveDesc;
    
    /// <summary>
    /// Looks the component up on KZPopup.Instance at every access, so it is null unless both are on
    /// the same object.
    /// </summary>
    public static KZAchievementPopUp _instance
    {
        get { return KZPopup.Instance.GetComponent<KZAchievementPopUp>(); }
    }
    
    // Use this for initialization
    void Awake()
    {
        // The container starts visible with both panels hidden; Show_Ach_PopUp turns on only the
        // ones it is asked for, and a panel not asked for keeps its current state.
        AchPopUpTrs.gameObject.SetActive(true);
        MissionTrs.gameObject.SetActive(false);
        AchieveTrs.gameObject.SetActive(false);
    }

    // Use this for initialization
    void Start()
    {

    }

    public void Show_Ach_PopUp(bool mission, bool achieve, int missionCnt, int achieveCnt)
    {
        string cntStr = string.Empty;

        cntStr = ZGLocalize.Text("ID_CNT_CLEAR");
        // Keeps the untouched template, because the mission branch overwrites cntStr and the
        // achievement branch needs a fresh copy to put its own count into.
        string cntTemplate = cntStr;

        if(mission)
        {
            MissionTrs.gameObject.SetActive(true);
            
            TweenEffect(MissionTweenTrs.gameObject);
            
            // Replace swaps every "{0}" in the template, so with missionCnt 3 each placeholder
            // becomes "3".
            cntStr = cntStr.Replace("{0}", missionCnt.ToString());
            
            MissionDesc.text = ZGLocalize.Text("ID_MISSION") + cntStr;
        }

        if(achieve)
        {
            AchieveTrs.gameObject.SetActive(true);
            
            TweenEffect(AchieveTweenTrs.gameObject);
            
            cntStr = cntTemplate.Replace("{0}", achieveCnt.ToString());
            
            AchieveDesc.text = ZGLocalize.Text("ID_ACHIVE") + cntStr;
        }

        if(mission || achieve)
        {
            ZGSoundMgr.PlaySound("Achievement");
        }
    }

    public void TweenEffect(GameObject obj)
    {
        TweenTransform[] ttr = obj.GetComponents<TweenTransform>();

        for (int i = 0; i < ttr.Length; i++)
        {
            // Rewinding before enabling makes every TweenTransform on the object replay from its
            // start each time the pop-up is shown.
            ttr[i].ResetToBeginning();
            ttr[i].enabled = true;
        }
    }

    public void Close_Ach_PopUp(GameObject obj)
    {
        obj.SetActive(false);
    }
}
