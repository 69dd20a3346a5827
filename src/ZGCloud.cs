/*
 * Drives a background sprite that drifts at a fixed direction and speed. It starts inactive until
 * SetCloud activates it, and a 0.2 second polling coroutine deactivates it once it leaves the
 * left, right or bottom edge of the main camera view.
 */
using UnityEngine;
using System.Collections;

//背景オブジェクトにアタッチ
public class ZGCloud : MonoBehaviour {

	public SpriteRenderer _spriteRender;

	[HideInInspector] public Transform _thisTRS;
	[HideInInspector] public Vector3 _currentDirection = Vector3.zero;
	[HideInInspector] public float _currentSpd = 0f;
	[HideInInspector] public bool _isPlay = false;

	private void Awake()
	{
		_thisTRS = transform;

		gameObject.SetActive(false);
	}

	/// <summary>
	/// Sets the start position after activation, so the first off-screen check sees the new
	/// position.
	/// </summary>
	public void SetCloud(Sprite sprite, Vector3 dir, float spd, Vector3 StartPos)
	{
		SetCloud (sprite, dir, spd);

		_thisTRS.position = StartPos;
	}

	public void SetCloud(Sprite sprite, Vector3 dir, float spd)
	{
		_spriteRender.sprite = sprite;
		_currentSpd = spd;
		_currentDirection = dir;

		gameObject.SetActive(true);
		_isPlay = true;

		StartCoroutine( PosCheckCoroutine() );
	}

	private IEnumerator PosCheckCoroutine()
	{
		while( true )
		{
			Camera cam = Camera.main;
			Vector3 viewPos = cam.WorldToViewportPoint( _thisTRS.position );
			
			// A 10 percent margin beyond the view edges; the top edge is not checked.
			if( viewPos.x > 1.1f || viewPos.x < -0.1f || viewPos.y < -0.1f )
			{
				break;
			}

			yield return new WaitForSeconds(0.2f);
		}

		gameObject.SetActive(false);
		_isPlay = false;
	}
	
	void Update () 
	{
		// Transform.Translate defaults to local space, so the drift direction follows the object's
		// rotation.
		_thisTRS.Translate(_currentDirection * _currentSpd * Time.deltaTime);
	}
}
