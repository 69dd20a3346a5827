/*
 * Overlay shown while the boss holds the player. While it is enabled, it flips between two sprite
 * names every 0.1 s, moves the label between y -45 and y -50, deals damage each second and counts
 * taps down from 30. Tapping it out hides the overlay and asks the linked boss to release the
 * player.
 */
using UnityEngine;

public class KZEatMode : MonoBehaviour {

    protected const float constChangeSpeed = 0.1f;
    protected const int EatTouchMaxCount = 30;

    protected const float constDamageSpeed = 1.0f;
    
    public UISprite _sprite;
    public Transform _label;
    public UIProgressBar _progressBar;
    public TweenAlpha _progressBarAlpha;
    
    protected bool _imageChange = false;
    protected float _changeSpd = 0;

    [HideInInspector]
    public int _eatTouchCount;

    [HideInInspector]
    public KZBossMonster _linkBoss;

    protected float _damageTime = 0;

    protected Vector3 _up = new Vector3( 0 , -45 , 0 );
    protected Vector3 _down = new Vector3( 0 , -50 , 0 );

    public string[] _spriteName = new string[2];

    /// <summary>
    /// Every enabling restarts the count at 30 taps and fills the bar.
    /// </summary>
    void OnEnable()
    {
        _changeSpd      = constChangeSpeed;
        _eatTouchCount  = EatTouchMaxCount;

        _progressBar.value = 1;
        _progressBarAlpha.enabled	= false;
    }

    protected virtual void Update() 
    {
        _changeSpd -= Time.deltaTime;
        if (_changeSpd < 0)
        {
            _changeSpd = constChangeSpeed;
            _imageChange = !_imageChange;

            ImageChange(_imageChange == false ? 0 : 1);

            _label.localPosition = _imageChange == false ? _up : _down;
        }

        _damageTime += Time.deltaTime;
        if(_damageTime > constDamageSpeed)
        {
            _damageTime = 0;
            // Damage is 5% of max HP, raised to at least 1: max HP 100 costs 5 per second, and max
            // HP 10 gives 0.5, which becomes 1.
            float damage = KZPlayerData.GetInstance().PlayerCharacter.MaxHP * 0.05f;

            // A true result from ObjectDamage moves the player into the death state.
            if ( ZGPlayer.player.ObjectDamage((int)Mathf.Max(damage , 1) ))
            {
                //죽음
                ZGPlayer.player.SetState((int)CHARACTER_STATE_TYPE.BLOCK_DIE);       
            }
        }
    }

    void ImageChange(int num)
    {
        if (_sprite != null) _sprite.spriteName = _spriteName[num];
    }

	public virtual void Clk_EatMode()
	{
		_eatTouchCount--;
		if( _eatTouchCount <= 0 )
		{
            gameObject.SetActive(false);
            if (_linkBoss != null)
            {
                _linkBoss.SpitPlayer();
            }
        }

		// The bar shows taps left over 30; at 0.3 or below (9 taps left) its alpha tween starts.
		_progressBar.value = _eatTouchCount / ((float)(EatTouchMaxCount));

		if( _progressBar.value <= 0.3f )
		{
			_progressBarAlpha.enabled	= true;
		}
    }
}
