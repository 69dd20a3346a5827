/// <summary>
/// Serializable row of three strings, each starting empty rather than null.
/// </summary>
[System.Serializable]
public class ZGExcelData_Cartoon
{
    public string CODE = string.Empty;
    public string TYPE = string.Empty;
    public string TEXT = string.Empty;
}
