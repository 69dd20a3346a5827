/*
 * Integer stat formulas: base stats per level, totals that add a truncated fractional bonus, and a
 * percentage that returns 0 when max is 0.
 */
using UnityEngine;

public static class KZCalculation
{	
	/// <summary>
	/// Levels below 1 count as 1, so level 0 gives 2 and level 10 gives 20.
	/// </summary>
	public static int GetPlayerAtt(int lv)
	{
		int level = Mathf.Max(1, lv);
		
		return level * 2;
	}
	
	public static int GetPlayerDef(int lv)
	{
		int level = Mathf.Max(1, lv);
		
		return level * 2;
	}
	
	public static int GetPlayerHP(int lv)
	{
		int level = Mathf.Max(1, lv);
		
		return level * 35;
	}

	public static int GetPlayerTotalAtt(int sAtt, int wAtt, int aAtt, float aAP)
	{
		// The int cast truncates the bonus: parts 10+5+3 with aAP 0.15 give 2.7, so the total is
		// 18+2=20.
		float skillAttPoint = (float)(sAtt + wAtt + aAtt) * aAP;
		
		return sAtt + wAtt + aAtt + (int)skillAttPoint;
	}
	
	public static int GetPlayerTotalDef(int sDef, int wDef, int aDef, float aDP)
	{
		float skillDefPoint = (float)(sDef + wDef + aDef) * aDP;
		
		return sDef + wDef + aDef + (int)skillDefPoint;
	}

	public static int GetPlayerTotalHP(int sHP, int wItem, float inc)
	{
		float itemPoint = (float)(sHP + wItem) * inc;
		
		return sHP + wItem + (int)itemPoint;
	}

	public static float Percent(float val, float max)
	{
		return (max != 0) ? val / max * 100f : 0;
	}
}
