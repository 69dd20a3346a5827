/*
 * Holds thirteen integer counters, WE01 to WE03, HE01 to HE03, AR01 to AR03, AT01 to AT03 and
 * ZERO, each kept only as the string KZEncrypt.SetStr returns and decoded through KZEncrypt.GetInt
 * on every read. All share one pattern: an unset field reads as 0, and that read stores the SetStr
 * form of "0" so later reads decode it. Setters store the value's decimal text. The counters are
 * independent, so no call order is needed.
 */
using UnityEngine;

[System.Serializable]
public class KZSvingredient
{
    private string _we01 = string.Empty;
    public int WE01
    {
        get
        {
            // On a fresh object the field is empty; this branch fills it once, so after the first
            // read the stored state is no longer empty even though no setter ran.
            if (string.IsNullOrEmpty(_we01))
                _we01 = KZEncrypt.SetStr("0");

            // Nothing is cached, so each read calls KZEncrypt again.
            return KZEncrypt.GetInt(_we01);
        }
        set
        {
            // The int is turned into its decimal text before storing, so 12 is stored as the
            // SetStr form of "12".
            _we01 = KZEncrypt.SetStr(value.ToString());
        }
    }

    private string _we02 = string.Empty;
    public int WE02
    {
        get
        {
            if (string.IsNullOrEmpty(_we02))
                _we02 = KZEncrypt.SetStr("0");

            return KZEncrypt.GetInt(_we02);
        }
        set
        {
            _we02 = KZEncrypt.SetStr(value.ToString());
        }
    }

    private string _we03 = string.Empty;
    public int WE03
    {
        get
        {
            if (string.IsNullOrEmpty(_we03))
                _we03 = KZEncrypt.SetStr("0");

            return KZEncrypt.GetInt(_we03);
        }
        set
        {
            _we03 = KZEncrypt.SetStr(value.ToString());
        }
    }

    private string _he01 = string.Empty;
    public int HE01
    {
        get
        {
            // Returning 0 and writing the default happen in one step: the stored "0" is what
            // GetInt then decodes.
            if (string.IsNullOrEmpty(_he01))
                _he01 = KZEncrypt.SetStr("0");

            return KZEncrypt.GetInt(_he01);
        }
        set
        {
            _he01 = KZEncrypt.SetStr(value.ToString());
        }
    }

    private string _he02 = string.Empty;
    public int HE02
    {
        get
        {
            if (string.IsNullOrEmpty(_he02))
                _he02 = KZEncrypt.SetStr("0");

            return KZEncrypt.GetInt(_he02);
        }
        set
        {
            _he02 = KZEncrypt.SetStr(value.ToString());
        }
    }

    private string _he03 = string.Empty;
    public int HE03
    {
        get
        {
            if (string.IsNullOrEmpty(_he03))
                _he03 = KZEncrypt.SetStr("0");

            return KZEncrypt.GetInt(_he03);
        }
        set
        {
            _he03 = KZEncrypt.SetStr(value.ToString());
        }
    }

    private string _ar01 = string.Empty;
    public int AR01
    {
        get
        {
            if (string.IsNullOrEmpty(_ar01))
                _ar01 = KZEncrypt.SetStr("0");

            return KZEncrypt.GetInt(_ar01);
        }
        set
        {
            _ar01 = KZEncrypt.SetStr(value.ToString());
        }
    }

    private string _ar02 = string.Empty;
    public int AR02
    {
        get
        {
            if (string.IsNullOrEmpty(_ar02))
                _ar02 = KZEncrypt.SetStr("0");

            return KZEncrypt.GetInt(_ar02);
        }
        set
        {
            _ar02 = KZEncrypt.SetStr(value.ToString());
        }
    }

    private string _ar03 = string.Empty;
    public int AR03
    {
        get
        {
            if (string.IsNullOrEmpty(_ar03))
                _ar03 = KZEncrypt.SetStr("0");

            return KZEncrypt.GetInt(_ar03);
        }
        set
        {
            _ar03 = KZEncrypt.SetStr(value.ToString());
        }
    }

    /// <summary>
    /// Each getter and setter touches only its own backing field, so these counters can be read or
    /// set in any order.
    /// </summary>
    private string _at01 = string.Empty;
    public int AT01
    {
        get
        {
            if (string.IsNullOrEmpty(_at01))
                _at01 = KZEncrypt.SetStr("0");

            return KZEncrypt.GetInt(_at01);
        }
        set
        {
            _at01 = KZEncrypt.SetStr(value.ToString());
        }
    }

    private string _at02 = string.Empty;
    public int AT02
    {
        get
        {
            if (string.IsNullOrEmpty(_at02))
                _at02 = KZEncrypt.SetStr("0");

            return KZEncrypt.GetInt(_at02);
        }
        set
        {
            _at02 = KZEncrypt.SetStr(value.ToString());
        }
    }

    private string _at03 = string.Empty;
    public int AT03
    {
        get
        {
            if (string.IsNullOrEmpty(_at03))
                _at03 = KZEncrypt.SetStr("0");

            return KZEncrypt.GetInt(_at03);
        }
        set
        {
            _at03 = KZEncrypt.SetStr(value.ToString());
        }
    }

    /// <summary>
    /// Despite its name, ZERO holds whatever value is assigned; it only defaults to 0 while unset.
    /// </summary>
    private string _zero = string.Empty;
    public int ZERO
    {
        get
        {
            if (string.IsNullOrEmpty(_zero))
                _zero = KZEncrypt.SetStr("0");

            return KZEncrypt.GetInt(_zero);
        }
        set
        {
            _zero = KZEncrypt.SetStr(value.ToString());
        }
    }
}
