/*
 * Places named empty effect objects at a target's origin and tracks them for AllEffectDestroy.
 * Free coin, mission clear and stage level selection each keep one slot: Toggle destroys the old
 * object before it creates a new one, or none when off.
 */
using System.Collections.Generic;
using UnityEngine;

public class KZUIEffect : MonoBehaviour
{
    public static KZUIEffect instance;

    List<GameObject> _effectList = new List<GameObject>();
    GameObject _freeCoin;
    GameObject _missionClear;
    GameObject _stageLevelSelected;

    void Awake()
    {
        // The last KZUIEffect to wake becomes instance.
        instance = this;
    }

    GameObject Play(string name, Transform target)
    {
        GameObject effect = new GameObject(name);
        effect.transform.parent = target;
        effect.transform.localPosition = Vector3.zero;

        _effectList.Add(effect);
        return effect;
    }

    GameObject Toggle(GameObject effect, string name, Transform target, bool on)
    {
        if (effect != null)
            Destroy(effect);

        return on ? Play(name, target) : null;
    }

    public void AllEffectDestroy()
    {
        for (int i = 0; i < _effectList.Count; i++)
        {
            // Objects already destroyed by Toggle stay listed until here and compare equal to
            // null, so they are skipped.
            if (_effectList[i] != null)
                Destroy(_effectList[i]);
        }
        _effectList.Clear();
    }

    public void Enchant(Transform target)            { Play("Effect_Enchant", target); }
    public void Evolution(Transform target)          { Play("Effect_Evolution", target); }
    public void ItemUnLock(Transform target)         { Play("Effect_ItemUnLock", target); }
    public void StageUnLock(Transform target)        { Play("Effect_StageUnLock", target); }
    /// <summary>
    /// Always on, so each call moves the one effect to the new target.
    /// </summary>
    public void StageLevelSelected(Transform target) { _stageLevelSelected = Toggle(_stageLevelSelected, "Effect_StageLevelSelected", target, true); }

    public void FreeCoinTime(Transform target, bool on)
    {
        _freeCoin = Toggle(_freeCoin, "Effect_FreeCoinTime", target, on);
    }

    public void MissionClear(Transform target, bool on)
    {
        _missionClear = Toggle(_missionClear, "Effect_MissionClear", target, on);
    }
}
