/// <summary>
/// Stage kinds with one member, NORMAL, equal to 0.
/// </summary>
public enum enumStageType
{
	NORMAL
}
