/*
 * Holds one dark shop entry: item, count, money type, total value and a bought flag. Each value is
 * kept only as the string KZEncrypt.SetStr returns and is decoded through KZEncrypt.GetStr or
 * GetInt on every read. The properties are independent, so no call order is needed.
 */
using UnityEngine;

[System.Serializable]
public class KZSvDarkShopData
{
    private string _item = string.Empty;
    public string item
    {
        get
        {
            // An unset item reads as an empty string instead of being decoded.
            if (string.IsNullOrEmpty(_item))
                return string.Empty;

            return KZEncrypt.GetStr(_item);
        }
        set
        {
            // ToString is called on the value, so assigning null throws a NullReferenceException.
            _item = KZEncrypt.SetStr(value.ToString());
        }
    }

    private string _cnt = string.Empty;
    public int cnt
    {
        get
        {
            // The first read of an unset count stores the SetStr form of "0", so even a read
            // changes the stored field before 0 is returned.
            if (string.IsNullOrEmpty(_cnt))
                _cnt = KZEncrypt.SetStr("0");

            return KZEncrypt.GetInt(_cnt);
        }
        set
        {
            _cnt = KZEncrypt.SetStr(value.ToString());
        }
    }

    private string _money_type = string.Empty;
    public string money_type
    {
        get
        {
            if (string.IsNullOrEmpty(_money_type))
                return string.Empty;

            return KZEncrypt.GetStr(_money_type);
        }
        set
        {
            _money_type = KZEncrypt.SetStr(value.ToString());
        }
    }

    private string _total_value = string.Empty;
    public int total_value
    {
        get
        {
            if (string.IsNullOrEmpty(_total_value))
                _total_value = KZEncrypt.SetStr("0");

            return KZEncrypt.GetInt(_total_value);
        }
        set
        {
            _total_value = KZEncrypt.SetStr(value.ToString());
        }
    }

    private string _isbuy = string.Empty;
    public bool isBuy
    {
        get
        {
            if (string.IsNullOrEmpty(_isbuy))
                return false;

            // Only a stored "true" reads as true; an unset field or any other stored text reads as
            // false.
            if (KZEncrypt.GetStr(_isbuy) == "true")
                return true;

            return false;
        }
        set
        {
            if (value)
                _isbuy = KZEncrypt.SetStr("true");
            else
                _isbuy = KZEncrypt.SetStr("false");
        }
    }
}
