/*
 * Holds one quest's record: its category and type, a progress count against a target, a monster
 * id, a reward type and amount, and cleared, received and popup flags. Every value is stored only
 * as the string KZEncrypt.SetStr gives and decoded through KZEncrypt.GetStr or GetInt when read.
 * Setting Count also sets isClear once the count reaches TargetCount, so TargetCount must be set
 * first for that check to use the real target.
 */
using UnityEngine;

[System.Serializable]
public class KZSvQuest
{
    private string _gubun = string.Empty;
    public string Gubun
    {
        get
        {
            // An unset category reads as an empty string instead of being decoded.
            if (string.IsNullOrEmpty( _gubun))
                return string.Empty;

            return KZEncrypt.GetStr(_gubun);
        }
        set
        {
            _gubun = KZEncrypt.SetStr(value.ToString());
        }
    }

    private string _type = string.Empty;
    public string Type
    {
        get
        {
            if (string.IsNullOrEmpty(_type))
                return string.Empty;

            return KZEncrypt.GetStr(_type);
        }
        set
        {
            _type = KZEncrypt.SetStr(value.ToString());
        }
    }

    private string _count = string.Empty;
    public int Count
    {
        get
        {
            // Reading an unset count stores the SetStr form of "0" before decoding, so the first
            // read writes the field.
            if(string.IsNullOrEmpty(_count))
                _count = KZEncrypt.SetStr("0");

            return KZEncrypt.GetInt(_count);
        }
        set
        {
            // The count is stored before the target check, so it is kept whether or not the check
            // marks the quest cleared.
            _count = KZEncrypt.SetStr(value.ToString());

            // TargetCount is read at this moment; if still unset it reads as 0, so even Count = 0
            // marks the quest cleared. With TargetCount 5, Count = 4 leaves isClear as it was and
            // Count = 5 sets it true. A lower count never sets it back to false.
            if (value >= TargetCount)
                this.isClear = true;
        }
    }

    private string _targetCount = string.Empty;
    public int TargetCount
    {
        get
        {
            if(string.IsNullOrEmpty(_targetCount))
                _targetCount = KZEncrypt.SetStr("0");

            return KZEncrypt.GetInt(_targetCount);
        }
        set
        {
            _targetCount = KZEncrypt.SetStr(value.ToString());
        }
    }

    private string _monsterId = string.Empty;
    public string MonsterId
    {
        get
        {
            if (string.IsNullOrEmpty(_monsterId))
                return string.Empty;

            return KZEncrypt.GetStr(_monsterId);
        }
        set
        {
            _monsterId = KZEncrypt.SetStr(value.ToString());
        }
    }

    private string _rewordType = string.Empty;
    public string RewordType
    {
        get
        {
            if (string.IsNullOrEmpty(_rewordType))
                return string.Empty;

            return KZEncrypt.GetStr(_rewordType);
        }
        set
        {
            _rewordType = KZEncrypt.SetStr(value.ToString());
        }
    }

    private string _rewordCnt = string.Empty;
    public int RewordCnt
    {
        get
        {
            if(string.IsNullOrEmpty(_rewordCnt))
                _rewordCnt = KZEncrypt.SetStr("0");

            return KZEncrypt.GetInt(_rewordCnt);
        }
        set
        {
            _rewordCnt = KZEncrypt.SetStr(value.ToString());
        }
    }

    private string _isClear = string.Empty;
    public bool isClear
    {
        get
        {
            if (string.IsNullOrEmpty(_isClear))
                return false;

            // Only a stored "true" reads as true; an unset field or any other stored text reads as
            // false.
            if (KZEncrypt.GetStr(_isClear) == "true")
                return true;

            return false;
        }
        set
        {
            // Both values are stored as text, so after any set the field is no longer empty, yet
            // false and unset still read the same.
            if(value)
                _isClear = KZEncrypt.SetStr("true");
            else
                _isClear = KZEncrypt.SetStr("false");
        }
    }

    private string _isReceive = string.Empty;
    public bool isReceive
    {
        get
        {
            if (string.IsNullOrEmpty(_isReceive))
                return false;

            if (KZEncrypt.GetStr(_isReceive) == "true")
                return true;

            return false;
        }
        set
        {
            if(value)
                _isReceive = KZEncrypt.SetStr("true");
            else
                _isReceive = KZEncrypt.SetStr("false");
        }
    }

    private string _isPopup = string.Empty;
    public bool isPopup
    {
        get
        {
            if (string.IsNullOrEmpty(_isPopup))
                return false;

            if (KZEncrypt.GetStr(_isPopup) == "true")
                return true;

            return false;
        }
        set
        {
            if(value)
                _isPopup = KZEncrypt.SetStr("true");
            else
                _isPopup = KZEncrypt.SetStr("false");
        }
    }
}
