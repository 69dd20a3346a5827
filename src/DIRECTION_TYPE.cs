/// <summary>
/// A two-way direction choice, LEFT or RIGHT.
/// </summary>
public enum DIRECTION_TYPE
{
	LEFT,
	RIGHT
}
