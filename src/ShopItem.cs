/// <summary>
/// Serializable shop entry whose price and quantity are held as strings, not numbers.
/// </summary>
[System.Serializable]
public class ShopItem
{
	public string code;
	public string price;
	public enumKZSellType sellType;
	public enumKZSellType provideType;
	public string quan;
}
