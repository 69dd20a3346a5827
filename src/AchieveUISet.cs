/// <summary>
/// Holds one achievement row's widgets as KZAchieveGrid.MappingUI finds them; Achieve holds three
/// sprites.
/// </summary>
[System.Serializable]
public class AchieveUISet
{
    public UILabel Code;
    public UISprite[] Achieve = new UISprite[3];
    public UISprite RewordType;
    public UISprite RewordButton;
    public UILabel Desc;
    public UILabel Count;
    public UILabel RewordLabel;
    public UILabel Reword;
}
