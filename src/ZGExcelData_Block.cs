/// <summary>
/// Serializable block data row with a gem rate and, for bronze, silver and gold, a rate plus
/// minimum and maximum amounts.
/// </summary>
[System.Serializable]
public class ZGExcelData_Block
{
    public string NAME = string.Empty;
    public string WEAK = string.Empty;
    public int GEM_RATE;
    public float BRONZE_RATE;
    public int BRONZE_MIN;
    public int BRONZE_MAX;
    public float SILVER_RATE;
    public int SILVER_MIN;
    public int SILVER_MAX;
    public float GOLD_RATE;
    public int GOLD_MIN;
    public int GOLD_MAX;
}
