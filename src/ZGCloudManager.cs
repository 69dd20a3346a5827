/*
 * Singleton that pools the child ZGCloud objects and spawns drifting clouds from them. Awake
 * collects each child's ZGCloud into the pool. Start places 2 to 4 clouds in the lower-left
 * quarter of the view and starts a spawn loop that, while playing, adds 2 to 4 clouds above the
 * top edge every 2 to 9 seconds. Play and Play_Dark reactivate clouds whose own play flag is set
 * and pick normal or dark sprites for new clouds. Stop hides them all and gives them normal
 * sprites.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ZGCloudManager : MonoBehaviour {
    public Sprite[] _sprites;
    public Sprite[] _darkSprites;
    public float[] _moveSpd;
    public Vector3[] _directions;
    public static ZGCloudManager _instance = null;
    public void Awake()
    {
        // 싱글톤을 위한 인스턴스 설정
        _instance = this;

        _thisTRS = transform;
        _childlist.Clear();
        for (int i = 0; i < _thisTRS.childCount; i++)
        {
            // The pool is the set of children present at Awake; a cloud counts as free when its
            // object is inactive.
            _childlist.Add(_thisTRS.GetChild(i).GetComponent<ZGCloud>());
        }
    }

    private Transform _thisTRS;

    private bool _isDark;

    /// <summary>
    /// 구름이 바뀌어도 리스트 추가.
    /// </summary>
    private List<ZGCloud> _childlist = new List<ZGCloud>();

    private bool _isPlay;

	// Use this for initialization
	private void Start () {
        Vector3 min = Vector3.zero;
        Vector3 max = new Vector3(0.5f, 0.5f);
        // Integer Random.Range excludes the upper bound, so this yields 2 to 4 clouds.
        int cloudCnt = Random.Range(2, 5);
        CloudMake(cloudCnt, min, max);

        StartCoroutine(CloudMakeCoroutine());
    }

    private void CloudMake(int count, Vector2 min, Vector2 max)
    {
        for (int i = 0; i < count; i++)
        {
            ZGCloud cloud = GetCloud();
            // When every cloud is active the request is skipped, so fewer clouds than asked may
            // appear.
            if (cloud != null)
            {
                Sprite sprite = _isDark ? _darkSprites[Random.Range(0, _darkSprites.Length)] : _sprites[Random.Range(0, _sprites.Length)];
                Vector3 dir = _directions[Random.Range(0, _directions.Length)];
                float moveSpd = _moveSpd[Random.Range(0, _moveSpd.Length)];

                // Position is drawn in viewport space and turned into world space, flattened to z
                // 0.
                Vector3 pos = new Vector3(Random.Range(min.x, max.x), Random.Range(min.y, max.y), 0f);
                Vector3 worldPos = Camera.main.ViewportToWorldPoint(pos);
                worldPos.z = 0f;
                cloud.SetCloud(sprite, dir, moveSpd, worldPos);
            }
        }
    }

    private IEnumerator CloudMakeCoroutine()
    {
        while (true)
        {
            if (_isPlay)
            {
                // Spawns just above the visible top, from half a screen left of the view up to its
                // middle horizontally.
                Vector3 min = new Vector3(-0.5f, 1f);
                Vector3 max = new Vector3(0.5f, 1.2f);
                int cloudCnt = Random.Range(2, 5);
                CloudMake(cloudCnt, min, max);
            }

            // Waits 2 to 9 whole seconds. The loop never ends but spawns only while _isPlay is
            // set, which Play sets and Stop clears.
            yield return new WaitForSeconds(Random.Range(2, 10));
        }
    }

    private ZGCloud GetCloud()
    {
        for (int i = 0; i < _childlist.Count; i++)
        {
            if (!_childlist[i].gameObject.activeSelf)
            {
                return _childlist[i];
            }
        }

        return null;
    }

    public void AllClose()
    {
        for (int i = 0; i < _childlist.Count; i++)
        {
            // Changes alpha only; sprites and motion keep running.
            _childlist[i]._spriteRender.color = new Color(1, 1, 1, 0f);
        }
    }

    public void AllOpen()
    {
        for (int i = 0; i < _childlist.Count; i++)
        {
            _childlist[i]._spriteRender.color = new Color(1, 1, 1, 1f);
        }
    }

    public void Stop()
    {
        _isPlay = false;
        for (int i = 0; i < _childlist.Count; i++)
        {
            _childlist[i].gameObject.SetActive(false);
            // Resets to a normal sprite so a later Play does not keep a dark look.
            _childlist[i]._spriteRender.sprite = _sprites[Random.Range(0, _sprites.Length)];
        }
    }

    public void Play()
    {
        _isDark = false;
        _isPlay = true;
        for (int i = 0; i < _childlist.Count; i++)
        {
            if (_childlist[i]._isPlay)
            {
                _childlist[i].gameObject.SetActive(true);
                _childlist[i].SetCloud(_childlist[i]._spriteRender.sprite, _childlist[i]._currentDirection, _childlist[i]._currentSpd);
            }
        }
    }

    /// <summary>
    /// Unlike Play, this leaves _isPlay unchanged, so the spawn loop keeps its previous state.
    /// </summary>
    public void Play_Dark()
    {
        _isDark = true;
        for (int i = 0; i < _childlist.Count; i++)
        {
            if (_childlist[i]._isPlay)
            {
                _childlist[i].gameObject.SetActive(true);
                // Restarts the cloud with its current sprite, then the second SetCloud swaps in a
                // random dark sprite.
                _childlist[i].SetCloud(_childlist[i]._spriteRender.sprite, _childlist[i]._currentDirection, _childlist[i]._currentSpd);

                Sprite sprite = _darkSprites[Random.Range(0, _darkSprites.Length)];
                _childlist[i].SetCloud(sprite, _childlist[i]._currentDirection, _childlist[i]._currentSpd);
            }
        }
    }
}
