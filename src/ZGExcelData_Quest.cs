/// <summary>
/// Serializable quest data row; its string fields start empty rather than null.
/// </summary>
[System.Serializable]
public class ZGExcelData_Quest
{
    public string GUBUN = string.Empty;
    public string TYPE = string.Empty;
    public int TARGET_COUNT;
    public string MONSTER_ID = string.Empty;
    public string REWORD_TYPE = string.Empty;
    public int REWORD_CNT;
}
