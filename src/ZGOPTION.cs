/*
 * Sound switches kept in PlayerPrefs as 1 or 0 and on by default; turning background music off
 * also stops the current track at once.
 */
using UnityEngine;

public static class ZGOPTION
{
	public static bool BGMSOUND
	{
		get { return PlayerPrefs.GetInt("BGMSOUND", 1) == 1; }
		set
		{
			PlayerPrefs.SetInt("BGMSOUND", value ? 1 : 0);
			if (!value)
				ZGSoundMgr.StopBgmSound();
		}
	}

	public static bool EFFECTSOUND
	{
		get { return PlayerPrefs.GetInt("EFFECTSOUND", 1) == 1; }
		set { PlayerPrefs.SetInt("EFFECTSOUND", value ? 1 : 0); }
	}
}
