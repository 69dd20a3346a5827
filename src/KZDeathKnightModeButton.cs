/*
 * Holds one button sprite of the death knight mini-game and switches it between gray and blue,
 * each in an up or a down look; the sprite name is set only when _button is assigned. Init resets
 * the button to gray up.
 */
using UnityEngine;

[System.Serializable]
public class KZDeathKnightModeButton
{
    const string _blueButtonName_up = "BTN_DK_BU";
    const string _blueButtonName_down = "BTN_DK_BD";

    const string _grayButtonName_up = "BTN_DK_GU";
    const string _grayButtonName_down = "BTN_DK_GD";

	#region
	public enum KZDEATH_KNIGHT_BUTTON_TYPE
	{
		LT,
		LC1,
		LC2,
		LB,
		RT,
		RC1,
		RC2,
		RB,
	} 
	#endregion

    public UISprite _button;

	public KZDEATH_KNIGHT_BUTTON_TYPE TYPE = KZDEATH_KNIGHT_BUTTON_TYPE.LB;

	void SetButtonSprite( string strName )
	{
		if( _button != null )
			_button.spriteName = strName;
	}

    public void Init()
    {
        GRAY_Up();
    }

    public void GRAY_Down()
    {
        SetButtonSprite(_grayButtonName_down);
    }

    public void GRAY_Up()
    {
        SetButtonSprite(_grayButtonName_up);
    }

    public void Blue_Down()
    {
        SetButtonSprite(_blueButtonName_down);
    }

    public void Blue_Up()
    {
        SetButtonSprite(_blueButtonName_up);
    }
}
