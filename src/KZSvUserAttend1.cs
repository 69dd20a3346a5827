/*
 * Holds a user's attendance state: a rotation number, a day number and whether attendance is
 * marked, each kept as KZEncrypt.SetStr text and decoded on read.
 */
using UnityEngine;

[System.Serializable]
public class KZSvUserAttend1
{
    private string _loatation = string.Empty;
    public int Rotation 
    {
        get
        {
            // Unlike the other counters, an unset rotation starts at 1, not 0; the first read
            // stores that default in the field.
            if (string.IsNullOrEmpty(_loatation))
                _loatation = KZEncrypt.SetStr("1");

            return KZEncrypt.GetInt(_loatation);
        }
        set
        {
            _loatation = KZEncrypt.SetStr(value.ToString());
        }
    }

    private string _day = string.Empty;
    public int Day
    {
        get
        {
            if (string.IsNullOrEmpty(_day))
                _day = KZEncrypt.SetStr("0");

            return KZEncrypt.GetInt(_day);
        }
        set
        {
            _day = KZEncrypt.SetStr(value.ToString());
        }
    }

    private string _isattend = string.Empty;
    public bool isAttend
    {
        get
        {
            // An unset field or any stored text other than "true" reads as not attended.
            if (string.IsNullOrEmpty(_isattend))
                return false;

            if (KZEncrypt.GetStr(_isattend) == "true")
                return true;

            return false;
        }
        set
        {
            if (value)
                _isattend = KZEncrypt.SetStr("true");
            else
                _isattend = KZEncrypt.SetStr("false");
        }
    }
}
