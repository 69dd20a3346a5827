/// <summary>
/// Popup styles, numbered 0 to 2 in declared order.
/// </summary>
public enum eumPopupStyle
{
	OK,
	YESNO,
	BUY
}
