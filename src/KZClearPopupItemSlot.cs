/*
 * Shows one clear-popup reward: a sprite named by type and a label showing value.
 */
using UnityEngine;

public class KZClearPopupItemSlot : MonoBehaviour
{
	public UISprite _sprite;
	public UILabel _label;

	public void Init(string type, int value)
	{
		_sprite.spriteName = type;
		_label.text = value.ToString();
	}
}
