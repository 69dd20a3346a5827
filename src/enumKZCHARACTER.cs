/// <summary>
/// Character choice; NONE is -1, so ZIG and ZAG take 0 and 1.
/// </summary>
public enum enumKZCHARACTER
{
	NONE = -1,
	ZIG,
	ZAG
}
