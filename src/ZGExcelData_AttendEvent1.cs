/// <summary>
/// Serializable attendance reward row with three kind and quantity pairs; each kind starts as NONE.
/// </summary>
[System.Serializable]
public class ZGExcelData_AttendEvent1
{
    public int NUMBER;
    public enumKZSellType TYPE1 = enumKZSellType.NONE;
    public int QUAN1;
    public enumKZSellType TYPE2 = enumKZSellType.NONE;
    public int QUAN2;
    public enumKZSellType TYPE3 = enumKZSellType.NONE;
    public int QUAN3;
}
