/// <summary>
/// Serializable trap data row; Copy writes its TYPE into another instance.
/// </summary>
[System.Serializable]
public class ZGExcelData_Trap
{
    public TRAP_TYPE TYPE;

    public void Copy(ZGExcelData_Trap dest)
    {
        dest.TYPE = this.TYPE;
    }
}
