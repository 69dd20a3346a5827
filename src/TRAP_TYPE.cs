/// <summary>
/// Kinds of trap, as stored in ZGExcelData_Trap.TYPE.
/// </summary>
public enum TRAP_TYPE
{
	FIRE,
	PIKE
}
