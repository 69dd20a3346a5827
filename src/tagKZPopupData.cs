/// <summary>
/// Popup settings holding only the style.
/// </summary>
public class tagKZPopupData
{
    public eumPopupStyle Style;
}
