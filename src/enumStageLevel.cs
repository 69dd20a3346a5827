/// <summary>
/// Difficulty levels numbered from 1: NORMAL 1, HARD 2, HELL 3.
/// </summary>
public enum enumStageLevel
{
	NORMAL = 1,
	HARD,
	HELL
}
