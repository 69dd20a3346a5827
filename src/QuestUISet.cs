/// <summary>
/// Serializable set of NGUI label and sprite references, filled in the Inspector, for one quest
/// display.
/// </summary>
[System.Serializable]
public class QuestUISet
{
    public UILabel QuestType;
    public UILabel QuestDesc;
    public UISprite Button;
    public UILabel ButtonLabel;
    public UISprite Check;
    public UISprite Reword;
    public UILabel Quan;
    public UISprite ProgressBar;
    public UILabel ProgressLabel;
}
