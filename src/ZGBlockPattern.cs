/*
 * Groups the blocks of one course segment. It shows or hides all of them together, for example
 * when a SWITCH block is landed on. AutoDelete can remove the whole segment once its first last
 * block has scrolled below the camera view.
 */
using UnityEngine;
using System.Collections;

public class ZGBlockPattern : MonoBehaviour 
{
	public ZGBlock[] _blockList;
	public ZGBlock _attackerBlock;
	private Transform _thisTRS;
	
	/// <summary>
	/// Blocks where the segment ends; ZGBlock uses the first entry as the anchor for the next
	/// pattern and the others for the start pennant.
	/// </summary>
	public ZGBlock[] _lastBlockList;
	[HideInInspector] public bool _isShow = false;

	void Awake()
	{
		if( _thisTRS == null )
		{
			_thisTRS = transform;
		}
	}

	public int BlockCount
	{
		get
		{
			return _blockList.Length;
		}
	}

	public void Hide()
	{
		_isShow = false;
		// Block Disable
		for( int cur = 0; cur < _blockList.Length; cur ++ )
		{
			if( _blockList[cur] != null )
			{
				_blockList[cur].Hide();
			}
		}
	}

	public void Show()
	{
		_isShow = true;
		for( int cur = 0; cur < _blockList.Length; cur ++ )
		{
			if( _blockList[cur] != null )
			{
				_blockList[cur].Show();
			}
		}
	}

	//最後のマップオフ
	private IEnumerator AutoDelete()
	{
		float val = Camera.main.WorldToViewportPoint(_lastBlockList[0]._thisTRS.position).y;
		while(val > -0.2F )
		{
			// The integer Random.Range gives 1 or 2, so the position check runs every one or two
			// seconds until it falls below -0.2 in viewport y.
			yield return new WaitForSeconds(Random.Range(1,3));
			
			val = Camera.main.WorldToViewportPoint(_lastBlockList[0]._thisTRS.position).y;
		}
		
		Destroy(this.gameObject);
	}
}
