/// <summary>
/// Holds one inventory row's widgets; KZInventoryGrid.MappingUI fills GradeStar from GradeStar1 to
/// GradeStar5 and most other fields, but leaves BoxBg, Stat, EnchLabel, EvolLabel and Button2
/// unset.
/// </summary>
[System.Serializable]
public class ItemUISet
{
    public UISprite BoxBg;
    public UILabel Code;
    public UISprite Sprite;
    public UISprite[] GradeStar = new UISprite[5];
    public UILabel Name;
    public UILabel StatValue;
    public UISprite Lock_BG;
    public UILabel Lock_RequireStar;
    public UILabel Stat;
    public UILabel Skill1;
    public UILabel Skill1Value;
    public UILabel Skill2;
    public UILabel Skill2Value;
    public UILabel ChangLabel;
    public UILabel EnchLabel;
    public UILabel EvolLabel;
    public UISprite TutorialBG;
    public UISprite Button1;
    public UISprite Button2;
    public UILabel Price;
    public UISprite SellType;
    public UILabel ButtonStep;
}
