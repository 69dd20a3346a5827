/*
 * Shows a rising notice when equipment becomes unlocked by the character's total star count, and
 * records which item codes were unlocked. CheckItemUnlock scans the four equipment arrays, marks
 * newly qualifying items and appends their codes to per-category lists, returning whether any were
 * added. Show_ItemUnlock activates the notice, restarts its tweens and sets localized text and a
 * sound. MoveUp waits three seconds, then hands Update a per-frame step that raises the notice for
 * one second before Close hides it. The instance is fetched from the popup singleton's GameObject,
 * so this component must sit on that object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class KZItemUnlock : MonoBehaviour 
{

    /// <summary>
    /// Resolved through KZPopup.Instance on every access rather than cached, so the first access
    /// may load and instantiate the popup prefab.
    /// </summary>
    public static KZItemUnlock _instance
    {
        get
        {
            return KZPopup.Instance.GetComponent<KZItemUnlock>();
        }
    }

    public Transform ItemUnlockTrs;
    public Transform TweenTrs;
    public UILabel Desc;

    /// <summary>
    /// 함수 변수
    /// </summary>
    delegate void voidFunc();

    /// <summary>
    /// Per-frame step run by Update; null means idle. It holds MoveUpExe while rising and Close for
    /// the one frame after rising ends.
    /// </summary>
    voidFunc _updateFunc;

    //플레이어 데이터
    KZPlayerData _playerData;

    //캐릭터 데이터
    KZSvCharacter _character;

    /// <summary>
    /// Codes of items unlocked by CheckItemUnlock, one list per equipment array in scan order
    /// (weapons, helmets, armor, artifacts); this class only appends, so entries accumulate across
    /// calls.
    /// </summary>
    public List<KZItemUnlockList> _UnlockList_WP = new List<KZItemUnlockList>();
    public List<KZItemUnlockList> _UnlockList_HM = new List<KZItemUnlockList>();
    public List<KZItemUnlockList> _UnlockList_AM = new List<KZItemUnlockList>();
    public List<KZItemUnlockList> _UnlockList_AT = new List<KZItemUnlockList>();

    /// <summary>
    /// Working position for the rise, captured from TweenTrs when movement starts so y can be
    /// advanced frame by frame.
    /// </summary>
    Vector3 pos = new Vector3();

    /// <summary>
    /// Seconds of upward movement left; MoveUpStart resets it to 1 before each rise.
    /// </summary>
    float durationTime = 1f;
    
    // Use this for initialization
    void Awake()
    {
        // The container is shown while the animated notice itself stays hidden until
        // Show_ItemUnlock.
        ItemUnlockTrs.gameObject.SetActive(true);
        TweenTrs.gameObject.SetActive(false);
        
    }

    // Update is called once per frame
    void Update()
    {
        if (_updateFunc != null)
        {
            _updateFunc();
        }
    }

    void Start()
    {
        // Cached for CheckItemUnlock, so that method must run after Start.
        _playerData = KZPlayerData.GetInstance();
    }

    /// <summary>
    /// Rewinds the tweens after reactivating so a repeated notice replays from the beginning. It
    /// does not start the upward drift; that needs a separate MoveUp call.
    /// </summary>
    public static void Show_ItemUnlock()
    {
        _instance.TweenTrs.gameObject.SetActive(true);
        _instance.TweenEffect(_instance.TweenTrs.gameObject);
        _instance.Desc.text = ZGLocalize.Text("ID_ITEM_UNLOCK");
        ZGSoundMgr.PlaySound("Achievement");
        
    }

    /// <summary>
    /// Only TweenTransform components on the object itself are restarted, not those on its
    /// children.
    /// </summary>
    public void TweenEffect(GameObject obj)
    {
        TweenTransform[] components = obj.GetComponents<TweenTransform>();

        for (int i = 0; i < components.Length; i++)
        {
            components[i].enabled = true;
            components[i].ResetToBeginning();
        }
    }

    public void MoveUp()
    {
        StartCoroutine(MoveUpStart());
    }

    IEnumerator MoveUpStart()
    {
        // The notice holds still for three seconds before the drift begins.
        yield return new WaitForSeconds(3f);

        _updateFunc = MoveUpExe;
        // Sampled after the wait, so wherever the tweens left the notice becomes the starting
        // point.
        pos = TweenTrs.transform.position;
        durationTime = 1f;
        yield break;
    }

    void MoveUpExe()
    {
        // Example: at 60 fps each frame subtracts about 0.0167, so roughly 60 frames pass before
        // the timer reaches zero, raising the notice about one world unit in total.
        durationTime -= Time.deltaTime;

        if(durationTime <= 0)
        {
            // Hiding is deferred to the next Update through Close rather than done in this frame.
            _updateFunc = Close;            
        }
        else
        {
            pos.y += 1.0f * Time.deltaTime;
            TweenTrs.transform.position = pos;
        }

    }

    void Close()
    {
        TweenTrs.gameObject.SetActive(false);
        _updateFunc = null;
    }

    /// <summary>
    /// Every category uses the same test: the slot is non-null, its database REQUIRE_STAR is
    /// positive, the total star count reaches the item's Require_Star, and it is not yet unlocked.
    /// Qualifying items are marked unlocked in place, so a later call does not report them again.
    /// For example, with totalStar 12 a weapon needing 10 unlocks while one needing 15 stays
    /// locked.
    /// </summary>
    public bool CheckItemUnlock()
    {
        bool _noti = false;
        _character = _playerData.PlayerCharacter;
        int totalStar = _character.totalGradeCount;

        for (int i = 0; i < _character.WeaponList.Length; i++)
        {
            if(_character.WeaponList[i] != null)
            {
                // Items whose database requirement is zero or less are skipped and never get
                // isUnlock set here.
                if(_character.WeaponList[i].DBData.REQUIRE_STAR > 0)
                {
                    if(totalStar >= _character.WeaponList[i].Require_Star && _character.WeaponList[i].isUnlock == false)
                    {
                        _character.WeaponList[i].isUnlock = true;
                        _noti = true;
                        KZItemUnlockList list = new KZItemUnlockList();
                        list.code = _character.WeaponList[i].Code;
                        _UnlockList_WP.Add(list);
                    }
                }
            }
        }
        for (int i = 0; i < _character._helmetList.Length; i++)
        {
            if (_character._helmetList[i] != null)
            {
                if (_character._helmetList[i].DBData.REQUIRE_STAR > 0)
                {
                    if(totalStar >= _character._helmetList[i].Require_Star && _character._helmetList[i].isUnlock == false)
                    {
                        _character._helmetList[i].isUnlock = true;
                        _noti = true;
                        KZItemUnlockList list = new KZItemUnlockList();
                        list.code = _character._helmetList[i].Code;
                        _UnlockList_HM.Add(list);
                    }
                }
            }
        }
        for (int i = 0; i < _character._armorList.Length; i++)
        {
            if (_character._armorList[i] != null)
            {
                if (_character._armorList[i].DBData.REQUIRE_STAR > 0)
                {
                    if (totalStar >= _character._armorList[i].Require_Star && _character._armorList[i].isUnlock == false)
                    {
                        _character._armorList[i].isUnlock = true;
                        _noti = true;
                        KZItemUnlockList list = new KZItemUnlockList();
                        list.code = _character._armorList[i].Code;
                        _UnlockList_AM.Add(list);
                    }
                }
            }
        }
        for (int i = 0; i < _character._artifactList.Length; i++)
        {
            if (_character._artifactList[i] != null)
            {
                if (_character._artifactList[i].DBData.REQUIRE_STAR > 0)
                {
                    if (totalStar >= _character._artifactList[i].Require_Star && _character._artifactList[i].isUnlock == false)
                    {
                        _character._artifactList[i].isUnlock = true;
                        _noti = true;
                        KZItemUnlockList list = new KZItemUnlockList();
                        list.code = _character._artifactList[i].Code;
                        _UnlockList_AT.Add(list);
                    }
                }
            }
        }

        // True if at least one item in any category was unlocked during this call.
        return _noti;
    }

}

/// <summary>
/// Serializable holder for one unlocked item code, so the public lists can be shown in the Unity
/// inspector.
/// </summary>
[System.Serializable]
public class KZItemUnlockList
{
    public string code = string.Empty;
}
