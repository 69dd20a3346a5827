/// <summary>
/// Serializable item data row: buy settings, coin and stone amounts each with an _INC value, grade
/// and damage values, and two skills, each with a name, an ITEM_SKILL kind and a float value.
/// String fields start empty rather than null.
/// </summary>
[System.Serializable]
public class ZGExcelData_Item
{
    public string CODE = string.Empty;
    public string TYPE = string.Empty;
    public int REQUIRE_STAR;
    public string BUY_TYPE = string.Empty;
    public int BUY_CNT;
    public int COIN;
    public int COIN_INC;
    public int STONE;
    public int STONE_INC;
    public int MAX_GRADE;
    public int DAMAGE;
    public int ENCHANT_VALUE;
    public int EVOL_VALUE;
    public string SKILL1 = string.Empty;
    public ITEM_SKILL SKILL_1_TYPE;
    public float SKILL1_VALUE;
    public string SKILL2 = string.Empty;
    public ITEM_SKILL SKILL_2_TYPE;
    public float SKILL2_VALUE;
}
