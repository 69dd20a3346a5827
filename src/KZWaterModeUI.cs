/*
 * Runs the water-drop panel on top of KZEatMode. Init starts a coroutine that calls Clk_EatMode
 * once per second. Update moves the button at random intervals. When the touch count reaches zero,
 * the panel hides and the linked drop's Bomb is called.
 */
using UnityEngine;
using System.Collections;

public class KZWaterModeUI : KZEatMode
{
	float _buttonMoveTime = 1.0f;

	KZWaterDropScript _waterDrop = null;

	public void Init(KZWaterDropScript waterDrop)
	{
		_waterDrop = waterDrop;

		gameObject.SetActive(true);

		StopAllCoroutines();
		StartCoroutine(AutoMinusCount());
	}

	IEnumerator AutoMinusCount() 
	{
		while(true)
		{
			yield return new WaitForSeconds(1.0f);
			
			Clk_EatMode();		
		}
	}	
 

	protected override void Update () 
	{
		base.Update ();		

		_buttonMoveTime -= Time.deltaTime;
		if(_buttonMoveTime <= 0.0f)
		{
			// The button jumps every 1 to 1.5 seconds to a random viewport point.
			_buttonMoveTime = UnityEngine.Random.Range(1.0f, 1.5f);			

			Vector3 pos = Vector3.zero;
			pos.x = UnityEngine.Random.Range(0.1f, 0.8f);
			pos.y = UnityEngine.Random.Range(0.1f, 0.9f);
			_sprite.cachedTransform.position = ZGUIManager._instance._UIcamera.ViewportToWorldPoint(pos);
		}
	}

	public override void Clk_EatMode()
	{
		_eatTouchCount--;

		
		if(_eatTouchCount <= 0)
		{
			gameObject.SetActive(false);
			_waterDrop.Bomb();
		}

		// Progress is remaining touches over the maximum. For example, 3 of 10 gives 0.3, which
		// enables the alpha tween.
		_progressBar.value = _eatTouchCount / ((float)(EatTouchMaxCount));
		if(_progressBar.value <= 0.3f)
			_progressBarAlpha.enabled = true;	
	}
}
