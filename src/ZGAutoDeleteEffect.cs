/*
 * Destroys its object on the first LateUpdate in which none of its child particle systems is
 * playing; with no particle systems at all it goes at once.
 */
using UnityEngine;

public class ZGAutoDeleteEffect : MonoBehaviour {
    private ParticleSystem[] _particle;

	// Use this for initialization
	void Start () {
        _particle = GetComponentsInChildren<ParticleSystem>();
	}

    private void LateUpdate()
    {
        bool isDelete = true;
        foreach (ParticleSystem par in _particle)
        {
            if (par.isPlaying)
            {
                isDelete = false;
                break;
            }
        }

        if (isDelete)
        {
            Destroy(gameObject);
        }
    }
}
