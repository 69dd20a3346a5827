/*
 * Shows a reward icon named after the sell type, such as GEM, with its amount, then destroys
 * itself two seconds later.
 */
using System.Collections;
using UnityEngine;

public class KZReword : MonoBehaviour
{
    public UISprite _sprite;
    public UILabel _label;

    public void Show_Reword(enumKZSellType type, int value)
    {
        _sprite.spriteName = type.ToString();
        _label.text = value.ToString();

        StartCoroutine(Close());
    }

    IEnumerator Close()
    {
        yield return new WaitForSeconds(2f);

        Destroy(gameObject);
    }
}
