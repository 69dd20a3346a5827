/*
 * Holds three serializable HUD helpers, each driven by an owner that calls their methods.
 * KZPotionProcess spends a potion on click and heals the player. It then runs a two-second
 * cooldown whose progress sprite drains in Update and ends in a bounce tween. KZCoinProcess shows
 * the coin total on Refresh. KZHourglassProcess turns elapsed play time into a stage timer: stars
 * are lost as time limits pass, the sand sprites show the share left of the current limit, and
 * running out sets the player's time-death state.
 */
using UnityEngine;
using System;

[Serializable]
public class KZPotionProcess
{
	/// <summary>
	/// Cooldown length in seconds after drinking. Update divides by it, so 1.0 s left gives a fill
	/// of 0.5.
	/// </summary>
	private const float constDelay = 2.0f;

	public MonoBehaviour _mono;
	public UISprite _progressSprite;
	public UILabel _countLabel;
	public UISprite _iconSprite;

	public TweenScale _tweenScale;

	private float _checkTime = 0.0f; 
	private KZSvItem _potion = null;

	/// <summary>
	/// True only when the cooldown has run out and at least one potion remains; a null potion
	/// counts as zero.
	/// </summary>
	bool IsUse
	{ 
		get{
			int count = 0;
			if (_potion != null) count = _potion.Value;
			return (_checkTime <= 0.0f && count > 0);
		}
	}

	public void Init(KZSvItem potion)
	{
		_potion = potion;
		if(_potion != null)
		{
			_countLabel.text = _potion.Value.ToString();
		}
	}

	public void Update(float deltaTime)
	{
		if(_checkTime > 0.0f)
		{
			// The fill is set before subtracting, so the sprite never shows zero. The frame whose
			// subtraction crosses zero starts the bounce instead.
			_progressSprite.fillAmount = _checkTime / constDelay;
			_checkTime -= deltaTime;
			if(_checkTime <= 0.0f)
			{
				BounceOn();	
			}
		}
	}

	void BounceOn()
	{
		_iconSprite.cachedTransform.localScale = Vector3.one;

		_tweenScale.duration = 0.18f;
		_tweenScale.method = UITweener.Method.Linear;
		_tweenScale.from = Vector3.one;
		_tweenScale.to = Vector3.one * 1.2f;
		// When this grow tween finishes, NGUI sends PotionBounceOff to the owner's GameObject.
		_tweenScale.callWhenFinished = "PotionBounceOff";
		_tweenScale.eventReceiver = _mono.gameObject;
		
		_tweenScale.ResetToBeginning();
		_tweenScale.Play(true);
	}

	public void BounceOff()
	{
		_iconSprite.cachedTransform.localScale = Vector3.one * 1.2f;

		_tweenScale.duration = 0.2f;
		_tweenScale.method = UITweener.Method.EaseIn;
		_tweenScale.from = Vector3.one * 1.2f;
		_tweenScale.to = Vector3.one;		
		// Clearing the callback and receiver keeps the shrink tween from sending another message
		// when it ends.
		_tweenScale.callWhenFinished = string.Empty;
		_tweenScale.eventReceiver = null;

		_tweenScale.ResetToBeginning();
		_tweenScale.Play(true);		
	}

	public void Clk(KZSvCharacter PlayerCharacter)
	{
		// Clicks are ignored while the player is stunned or in the middle of an action.
		if(ZGPlayer.player._stun.isPlay)
			return;

		if(ZGPlayer.player._isAction)
			return;


		if(IsUse)
		{			
			if(PlayerCharacter != null &&  _potion != null)
			{
				_potion.Value--;				 
				_countLabel.text = _potion.Value.ToString ();

				// Heal is the passed character's MaxHP times the stored character's PotionPercent.
				// With MaxHP 1000 and a percent of 0.3, the player recovers 300.
				float recoverHP = PlayerCharacter.MaxHP * KZPlayerData.GetInstance().PlayerCharacter.PotionPercent();
				ZGPlayer.player.RecoverHP(recoverHP);
				
				// Starting the cooldown makes IsUse false until Update counts it back down.
				_checkTime = constDelay;
				PlayerQuestInGameCheckedClass.USE_POTION();
				ZGSoundMgr.PlaySound("Potion_drinking");

				if(KZTutorialPlay.IsTutorial)
				{
					KZTutorialPlay.ClkPotion();
				}
			}
		}
	}

}

[Serializable]
public class KZCoinProcess
{
	public UILabel	_coin;

	public void Refresh()
	{
		// Formats with digit grouping and no decimals, using the current culture's separators.
		_coin.text = string.Format("{0:n0}", KZPlayerData.GetInstance().Coin);
	}
}

[Serializable]
public class KZHourglassProcess
{
	public UILabel	_downLabelEffect;
	public UILabel _timeLabel;
	public UISprite _upGrit;
	public UISprite _downGrit;
	public UISprite[] _starSprite;
	public UISprite[] _shadowStar;

	public GameObject _iconSPrite;

	UITweener[] _labelTween;
	TweenRotation[] _tweenRotation = new TweenRotation[2];
	TweenAlpha[] _tweenAlphaSprite = new TweenAlpha[3]; 

	float		_remainTime = 0.0f;
	float		_maxTime = 0.0f;
	/// <summary>
	/// Time limits in seconds: three stars last up to _threeStarTime, two stars up to 1.5 times
	/// that, and one star for a further quarter of it.
	/// </summary>
	float 		_threeStarTime = 0.0f;
	float 		_twoStarTime = 0.0f;
	float 		_oneStarTime = 0.0f;	
	/// <summary>
	/// Length of the current star segment, used as the denominator for the sand fill.
	/// </summary>
	float 		_gradeTIme = 0.0f;

	int			_starCount = 0;

	KZSvCharacter _character = null;

	bool		_rotate = false;

	
	public void DropTimeDown(string timeStr)
	{
		// Clones the effect label under the same parent at the same spot, showing the given time
		// with a minus sign.
		UILabel copy = KZUTIL.Instantiate<UILabel>(_downLabelEffect.transform, _downLabelEffect.cachedTransform.parent);
		copy.text = string.Format("-{0}", timeStr);
		copy.gameObject.SetActive(true);
		copy.cachedTransform.localPosition = _downLabelEffect.transform.localPosition;
	}	


	public void Init(KZSvCharacter character)
	{
		_character = character;

		_threeStarTime = ZGDataContainer.GetTimeData(this._character.CurrentMap, this._character.CurrentStage, (enumStageLevel)this._character.CurrentStageLevel);
		if (ZGBlockManager._stageType == STAGE_TYPE.Fever) {
			_threeStarTime = 30.0f;
				}
		_gradeTIme = _maxTime = _threeStarTime;
		// With a three-star time of 60 s, two stars last until 90 s and one star until 105 s.
		// Fever stages force the base to 30 s.
		_twoStarTime = _threeStarTime + _threeStarTime * 0.5f;
		_oneStarTime = _twoStarTime + _threeStarTime * 0.5f * 0.5f;


		_remainTime = 0;
		_upGrit.fillAmount = 1.0f;
		_downGrit.fillAmount = 0.0f;
		_starCount = 3;

		TweenRotation[] rotation = _iconSPrite.GetComponents<TweenRotation>();
		for(int i = 0; i < rotation.Length; ++i)
		{
			// Rotation tweens are sorted by start angle. A non-negative z goes to slot 0, used on
			// the first grade drop, and a negative z goes to slot 1, used on the second.
			if(rotation[i].from.z >=0)
			 	_tweenRotation[0] = rotation[i];
			else
				_tweenRotation[1] = rotation[i];
			
			rotation[i].enabled = false;
		}
		_rotate = false;

		// Expects at most three star sprites, since _tweenAlphaSprite holds three, and a shadow
		// star for each.
		for(int i = 0; i < _starSprite.Length; ++i)
		{
			_starSprite[i].alpha = 1.0f;
			 _shadowStar[i].alpha = 1.0f;
			_tweenAlphaSprite[i] = _starSprite[i].GetComponent<TweenAlpha>();
			_tweenAlphaSprite[i].enabled = false;
		}


		_timeLabel.cachedTransform.localScale = Vector3.one;
		_timeLabel.color = Color.white;
		_labelTween = _timeLabel.GetComponents<UITweener>();
		foreach(UITweener tween in _labelTween)
		{
			tween.enabled = false;
		}

		_iconSPrite.transform.localRotation = Quaternion.identity;


		// Stages other than level 1, and all Invisi or Time stages, hide stars 0 and 2, leaving
		// only the middle star.
		if (_character.CurrentStageLevel != 1 || ZGBlockManager._stageType == STAGE_TYPE.Invisi || ZGBlockManager._stageType == STAGE_TYPE.Time) {
			_starSprite [0].alpha = 0.0f;
			_shadowStar [0].alpha = 0.0f;
			_starSprite [2].alpha = 0.0f;
			_shadowStar [2].alpha = 0.0f;
				}
	}

	void GradeDown()
	{
		// Invisi and Time stages end at the first limit with no stars.
		if(ZGBlockManager._stageType == STAGE_TYPE.Invisi || ZGBlockManager._stageType == STAGE_TYPE.Time)
		{
			_starCount = 0;
			ZGPlayer.player.SetState((int)CHARACTER_STATE_TYPE.TIME_DIE);
			return;
		}

		if(this._character.CurrentStageLevel == 1)
		{
			_starCount -=1;

			_timeLabel.cachedTransform.localScale = Vector3.one;
			_timeLabel.color = Color.white;
			foreach(UITweener tween in _labelTween)
			{
				tween.enabled = false;
			}

			// Continuing the 60 s example: at two stars the limit becomes 90 and the segment 30.
			// At one star they become 105 and 15. Zero stars sets time death.
			switch(_starCount )
			{
				case 2:
					{
						_maxTime = _twoStarTime;
						_gradeTIme = _twoStarTime - _threeStarTime;
						SetTween(_tweenRotation[0], _tweenAlphaSprite[0]);
						_rotate = true; 
					}
					break;
				case 1:
					{
						_maxTime = _oneStarTime;
						_gradeTIme = _oneStarTime - _twoStarTime;
						SetTween(_tweenRotation[1], _tweenAlphaSprite[1]);
						_rotate = false; 
					}
					break;
				case 0:
					{
						ZGPlayer.player.SetState((int)CHARACTER_STATE_TYPE.TIME_DIE);
					}
					break;
			}
		}
		else
		{
			ZGPlayer.player.SetState((int)CHARACTER_STATE_TYPE.TIME_DIE);
		}


	}

	void SetTween(TweenRotation tweenRotate, TweenAlpha tweenAlpha)
	{
		if(tweenRotate != null)
		{
			tweenRotate.ResetToBeginning();
			tweenRotate.PlayForward();
			tweenRotate.enabled = true; 
		}

		if(tweenAlpha != null)
		{
			tweenAlpha.ResetToBeginning();
			tweenAlpha.PlayForward();
			tweenAlpha.enabled = true;
		}
	}

	public  void Update( float playTime)
	{
		
		if(_starCount <= 0)
			return;

		if(_character == null)
			return;

		// playTime is the total elapsed time. At 75 s under the 90 s limit, 15 s remain, shown as
		// 00:15 with a fill of 15/30 = 0.5.
		_remainTime = Mathf.Max(_maxTime - playTime, 0.0f);	
		if(_remainTime <= 0)
		{
			GradeDown();
			return;
		}

		int min = (int)(_remainTime / 60);
		int sec = (int)(_remainTime % 60);
		_timeLabel.text = ZGLog.Msg(min.ToString("D2"), ":",sec.ToString("D2"));


		// _rotate swaps which sand sprite drains and which fills, and also sets both sprites'
		// invert flag below.
		if(_rotate == false)
		{			
			_upGrit.fillAmount = _remainTime / _gradeTIme;		
			_downGrit.fillAmount = (_gradeTIme - _remainTime) / _gradeTIme;
		}
		else
		{
			_downGrit.fillAmount = _remainTime / _gradeTIme;
			_upGrit.fillAmount = (_gradeTIme - _remainTime) / _gradeTIme;
		}
		
		// With under ten seconds left, each label tween that is still disabled starts once.
		// GradeDown and Init disable them again.
		if(min <= 0 && sec < 10)
		{
			foreach(UITweener tween in _labelTween)
			{
				if(tween.enabled == false)
				{	
					tween.ResetToBeginning();
					tween.PlayForward();
					tween.enabled = true;
				}
			}
		}

		_upGrit.invert = _downGrit.invert = _rotate;
	}
}
