/*
 * Drives the stage title intro. The label is set to the current map name and stage number, fades
 * in, waits, then shrinks and flies to a target transform. Init needs a running MonoBehaviour to
 * host two coroutines. Action plays the animation and then raises IsActionEnd.
 * PositionUpdateCoroutine waits for that flag and afterwards keeps the label pinned to the target
 * once a second.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public class KZActionStageClass
{
    public UILabel _label;
    public Transform _target;
    public GameObject _line;

    public bool IsActionEnd;

    IEnumerator _action, _positionUpdate;

    public void Init(MonoBehaviour mono)
    {
        string locString = string.Format("ID_MAP_NAME{0}", KZPlayerData.GetInstance().PlayerCharacter.CurrentMap);
        string mapString = ZGLocalize.Text(locString);
        
        _label.text = string.Format("{0}-{1}", mapString, KZPlayerData.GetInstance().PlayerCharacter.CurrentStage);
        _label.fontSize = 100;
        _label.effectDistance = Vector2.one * 6;
        _label.alpha = 0;
        _label.cachedTransform.localPosition = Vector3.zero;
        _line.gameObject.SetActive(true);

        IsActionEnd = false;

        // Stops the coroutines from an earlier Init, so a replay does not have two animations
        // moving the same label.
        mono.StopCoroutine(_action);
        mono.StopCoroutine(_positionUpdate);
        mono.StartCoroutine(_action = Action());
        mono.StartCoroutine(_positionUpdate = PositionUpdateCoroutine());
    }

    IEnumerator Action()
    {
        yield return null;

        float spd = 1;
        // Alpha rises by deltaTime each frame at speed 1, so the fade takes about one second.
        while (_label.alpha < 1)
        {
            yield return null;
            _label.alpha += Time.deltaTime * spd;
        }


        yield return new WaitForSeconds(2f);

        _line.gameObject.SetActive(false);

        spd = 2;

        float acc = 0;

        float dis = Vector3.Distance(_label.cachedTransform.position, _target.position);
        while (dis > 0.01f)
        {
            // acc grows by 2 per second, so the lerp fraction deltaTime*(spd+acc) keeps increasing
            // and the label speeds up as it nears the target; at 60 fps the first frame covers
            // about 0.0167*2.03, roughly 3.4% of the way.
            acc += Time.deltaTime * spd;

            _label.cachedTransform.position = Vector3.Lerp(_label.cachedTransform.position, _target.position, Time.deltaTime * (spd + acc));

            yield return null;

            dis = Vector3.Distance(_label.cachedTransform.position, _target.position);

            // The int cast truncates: from 100 with a 0.034 fraction the size becomes 98.64 and is
            // stored as 98.
            _label.fontSize = (int)Mathf.Lerp(_label.fontSize, 60, Time.deltaTime * (spd + acc));
            _label.effectDistance = Vector2.Lerp(_label.effectDistance, Vector2.one * 3, Time.deltaTime * (spd + acc));
        }

        // The loop stops within 0.01 of the target, so size, outline and position are snapped to
        // their exact end values.
        _label.fontSize = 60;
        _label.effectDistance = Vector2.one * 3;
        _label.cachedTransform.position = _target.position;

        IsActionEnd = true;
    }

    IEnumerator PositionUpdateCoroutine()
    {
        while (!IsActionEnd)
        {
            yield return null;
        }

        // Re-pins the label every second while the flag stays set, so it follows a target that
        // moves after the fly-in.
        while (IsActionEnd)
        {
            _label.cachedTransform.position = _target.position;

            yield return new WaitForSeconds(1);
        }
    }
}
