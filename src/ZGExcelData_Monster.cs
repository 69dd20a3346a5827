/// <summary>
/// Serializable monster data row with stats, a prefab name and coin values; Copy writes every field
/// into another instance.
/// </summary>
[System.Serializable]
public class ZGExcelData_Monster
{
    public string CODE = string.Empty;
    public string NAME = string.Empty;
    public string DIVSION = string.Empty;
    public int HP;
    public int ATT;
    public int DEF;
    public int EXP;
    public float ASPD;
    public float DISTANCE;
    public string DISTANCE_TYPE = string.Empty;
    public string PREFAB = string.Empty;
    public float HP_Offset_Y;
    public float Coin_Rate;
    public int COIN;

    /// <summary>
    /// Fills dest in place instead of returning a new object, so anything already holding dest sees
    /// the new values; each field is listed by hand, so a field added to the class needs its own
    /// line here as well.
    /// </summary>
    public void Copy(ZGExcelData_Monster dest)
    {
        dest.CODE = this.CODE;
        dest.NAME = this.NAME;
        dest.DIVSION = this.DIVSION;
        dest.HP = this.HP;
        dest.ATT = this.ATT;
        dest.DEF = this.DEF;
        dest.EXP = this.EXP;
        dest.ASPD = this.ASPD;
        dest.DISTANCE = this.DISTANCE;
        dest.DISTANCE_TYPE = this.DISTANCE_TYPE;
        dest.PREFAB = this.PREFAB;
        dest.HP_Offset_Y = this.HP_Offset_Y;
        dest.Coin_Rate = this.Coin_Rate;
        dest.COIN = this.COIN;
    }
}
