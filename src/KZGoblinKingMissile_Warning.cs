/*
 * Warning marker that flashes each warning object in turn and then sends a message. Awake hides
 * them all. Start places the marker, waits _delay, then shows each object for _spd seconds. At the
 * end it calls _sendMessageFuncName on _finishObject when both are set.
 */
using UnityEngine;
using System.Collections;

public class KZGoblinKingMissile_Warning : MonoBehaviour {
    public GameObject _finishObject;
    public string _sendMessageFuncName = string.Empty;
    public GameObject[] _warningObject;
    public float _delay;
    public float _spd = 0.1f;

    private Transform _thisTrs;

    private void Awake()
    {
        for (int i = 0; i < _warningObject.Length; i++)
        {
            _warningObject[i].SetActive(false);
        }

        _thisTrs = transform;
    }
	// Use this for initialization
	private IEnumerator Start ()
    {
        Vector3 pos = _thisTrs.parent.localPosition;
        // Negating the parent's local y puts the marker at the grandparent's origin height if the
        // parent is unscaled and unrotated. The 0.07 raises it slightly, and z -1 draws it in
        // front.
        pos.y = -pos.y;
        pos.y += 0.07f;
        pos.z = -1;
        _thisTrs.localPosition = pos;

        yield return new WaitForSeconds(_delay);

        for (int i = 0; i < _warningObject.Length; i++)
        {
            _warningObject[i].SetActive(true);

            yield return new WaitForSeconds(_spd);

            _warningObject[i].SetActive(false);
        }

        if (_finishObject != null && !string.IsNullOrEmpty(_sendMessageFuncName))
        {
            _finishObject.SendMessage(_sendMessageFuncName);
        }
	}
}
