/// <summary>
/// Sale and reward kinds; NONE is -1, so COIN is 0 and the rest count up from there.
/// </summary>
public enum enumKZSellType
{
	NONE = -1,
	COIN,
	GEM,
	STAR,
	CASH,
	EXP,
	WE01,
	WE02,
	WE03,
	HE01,
	HE02,
	HE03,
	AR01,
	AR02,
	AR03,
	AT01,
	AT02,
	AT03,
	ZERO
}
