/*
 * Holds a user's coin and gem balances as KZEncrypt.SetStr text, each decoded through
 * KZEncrypt.GetInt on read and starting at 0 when unset.
 */
using UnityEngine;

[System.Serializable]
public class KZSvUserMoney
{
    private string _coin = string.Empty;
    public int COIN
    {
        get
        {
            // The first read of an unset balance writes the SetStr form of "0" into the field.
            if (string.IsNullOrEmpty(_coin))
                _coin = KZEncrypt.SetStr("0");

            return KZEncrypt.GetInt(_coin);
        }
        set
        {
            _coin = KZEncrypt.SetStr(value.ToString());
        }
    }

    private string _gem = string.Empty;
    public int GEM
    {
        get
        {
            if(string.IsNullOrEmpty(_gem))
                _gem = KZEncrypt.SetStr("0");

            return KZEncrypt.GetInt(_gem);
        }
        set
        {
            _gem = KZEncrypt.SetStr(value.ToString());
        }
    }
}
