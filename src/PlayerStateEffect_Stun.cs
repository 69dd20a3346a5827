/*
 * Stun effect that shows the _playerStun object while playing and hides it otherwise. Init ignores
 * the sprite arguments, and _playerStun must be assigned.
 */
using UnityEngine;

[System.Serializable]
public class PlayerStateEffect_Stun : InterfacePlayerStateEffect
{
	[HideInInspector]
	public bool isPlay = false;
	
	public GameObject _playerStun;
	
	// Use this for initialization
	public void Init (SpriteRenderer head, SpriteRenderer body)
	{
		isPlay = false;
		_playerStun.SetActive(false);
	}
	
	public void Play (float deltaTime)
	{
		isPlay = true;
		_playerStun.SetActive(true);
	}
	
	public void Stop ()
	{
		isPlay = false;
		_playerStun.SetActive(false);
	}
}
