/// <summary>
/// Tracks a one-time take: Take marks it, Use clears it, and IsTake reports whether a mark is
/// stored.
/// </summary>
[System.Serializable]
public class KZSvFeverData
{
    private string _isTake = string.Empty;

    public bool IsTake
    {
        get
        {
            return !string.IsNullOrEmpty(_isTake);
        }
    }

    public void Take()
    {
        _isTake = KZEncrypt.SetStr("TAKE");
    }

    public void Use()
    {
        _isTake = string.Empty;
    }
}
