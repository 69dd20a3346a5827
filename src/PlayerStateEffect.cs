/*
 * Makes the head and body sprites blink between white and _changeColor while Play is called each
 * frame, and restores white on Stop.
 */
using UnityEngine;

[System.Serializable]
public class PlayerStateEffect : InterfacePlayerStateEffect
{
	[HideInInspector]
	public bool isPlay = false;

	private SpriteRenderer _head;
	private SpriteRenderer _body;
	private float _time = 0;

	public Color _changeColor = Color.white;
	public float colorChangeTime = 0.2f;
	private bool _isWhite = true;
	
	// Use this for initialization
	public void Init (SpriteRenderer head, SpriteRenderer body)
	{
		_head = head;
		_body = body;
		
		_time = 0.0f;
		_isWhite = true;
		
		isPlay = false;
	}
	
	public void Play (float deltaTime)
	{
		if(_head != null)
		{
			if(_body != null)
			{
    			_time += deltaTime;
				// _time resets to 0 instead of subtracting colorChangeTime, so any time past the
				// threshold is dropped.
				if(_time > colorChangeTime)
				{
					_time = 0;
					_isWhite = !_isWhite;
					
					_head.color = _body.color = (_isWhite) ? Color.white : _changeColor;
				}
			}
		}
		
		isPlay = true;
	}
	
	/// <summary>
	/// Needs Init to have set both renderers, since this writes to them without checking.
	/// </summary>
	public void Stop ()
	{
		_head.color = _body.color = Color.white;
		
		isPlay = false;
	}
}
