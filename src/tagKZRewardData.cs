public class tagKZRewardData
{
    public enumKZSellType _type = enumKZSellType.NONE;
    public float _rate;
    public int[] _values;

    /// <summary>
    /// 별 1~3 = NORMAL 등급, 4 = HARD, 5 = HELL
    /// </summary>
    public int GetValueToStar(int star)
    {
        return _values[star - 1];
    }
}
