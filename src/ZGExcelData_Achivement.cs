/*
 * Serializable achievement data row; COUNT is a list while the other multi-value fields are
 * arrays.
 */
using System.Collections.Generic;

[System.Serializable]
public class ZGExcelData_Achivement
{
    public string CODE = string.Empty;
    public ACHIVEMENT_TYPE TYPE;
    public string[] TARGET_ID;
    public List<int> COUNT = new List<int>();
    public int[] REWARD;
    public enumKZSellType[] REWARD_TYPE;
    public string[] TEXT;
}
