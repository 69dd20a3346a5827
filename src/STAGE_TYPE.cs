/// <summary>
/// Stage kinds; ZGBlockManager picks patterns and spawn weights by Fever and Invisi.
/// </summary>
public enum STAGE_TYPE
{
	Normal,
	Fever,
	Invisi,
	Time,
	Boss
}
