/// <summary>
/// One tutorial entry with Target and Text strings, empty by default.
/// </summary>
public class KZTutorialDataItem
{
    public string Target = string.Empty;
    public string Text = string.Empty;
}
