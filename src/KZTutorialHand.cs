/*
 * Blinks a tutorial hand by swapping its sprite between two names every half second.
 */
using UnityEngine;

public class KZTutorialHand : MonoBehaviour
{
    private const string _imageName1 = "tutorial touch_clk";
    private const string _imageName2 = "tutorial touch_dis";

    public UISprite _sprite;

    bool _isCheck;
    float _changeTime = 0.5f;

    void Start()
    {
        _isCheck = false;
        _sprite.spriteName = _imageName1;
    }

    void Update()
    {
        _changeTime -= Time.deltaTime;
        
        // The timer resets to 0.5 instead of carrying the overshoot, so each swap lands on the
        // first frame at or after 0.5 s.
        if (_changeTime <= 0.0f)
        {
            _changeTime = 0.5f;
            _isCheck = !_isCheck;
            _sprite.spriteName = _isCheck ? _imageName2 : _imageName1;
        }
    }
}
