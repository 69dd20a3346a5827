/// <summary>
/// Six fever entries, named H, A, E1, R, Y and E2.
/// </summary>
public enum FEVER_TYPE
{
	H,
	A,
	E1,
	R,
	Y,
	E2
}
