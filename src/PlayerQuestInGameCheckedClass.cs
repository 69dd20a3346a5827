/*
 * Holds per-run quest conditions as static flags and reports quest progress to the current player
 * character. Init restores the starting values. CLEAR_MAP turns the flags that hold at stage clear
 * into SetQuestAdd calls. The other methods report single gameplay events directly.
 */
using UnityEngine;

public static class PlayerQuestInGameCheckedClass
{
	/// <summary>
	/// The four NO_ conditions start true and are credited at clear unless set false during the
	/// run; the difficulty and star conditions start false.
	/// </summary>
	public static bool CLEAR_NO_DAMAGE = true;
	public static bool CLEAR_NO_TRAP = true;
	public static bool CLEAR_NO_HP = true;
	public static bool CLEAR_NO_FALL = true;
	public static bool CLEAR_NORMAL = false;
	public static bool CLEAR_HARD = false;
	public static bool CLEAR_HELL = false;
	public static bool CLEAR_STAR = false;
	
	public static void Init()
	{
		CLEAR_NO_DAMAGE = true;
		CLEAR_NO_TRAP = true;
		CLEAR_NO_HP = true;
		CLEAR_NO_FALL = true;
		CLEAR_NORMAL = false;
		CLEAR_HARD = false;
		CLEAR_HELL = false;
		CLEAR_STAR = false;
	}
	
	/// <summary>
	/// The four NO_ quests are never credited on map 1, stages 1 and 2. The difficulty, star and
	/// stage-type quests are credited on any map. With no player character, nothing is recorded.
	/// </summary>
	public static void CLEAR_MAP(int map, int stage)
	{
		KZSvCharacter player = KZPlayerData.GetInstance().PlayerCharacter;
		if(player != null)
		{
			if(CLEAR_NO_DAMAGE && Checked_Map1Stage1_2(map, stage))
				player.SetQuestAdd(QUEST_TYPE.CLEAR_NO_DAMAGE, string.Empty);
			
			
			if(CLEAR_NO_TRAP && Checked_Map1Stage1_2(map, stage))
				player.SetQuestAdd(QUEST_TYPE.CLEAR_NO_TRAP, string.Empty);
			
			
			if(CLEAR_NO_HP && Checked_Map1Stage1_2(map, stage))
				player.SetQuestAdd(QUEST_TYPE.CLEAR_NO_HP, string.Empty);
			
			
			if(CLEAR_NO_FALL && Checked_Map1Stage1_2(map, stage))
				player.SetQuestAdd(QUEST_TYPE.CLEAR_NO_FALL, string.Empty);	
			
			
			if(CLEAR_NORMAL)
				player.SetQuestAdd(QUEST_TYPE.CLEAR_NORMAL, string.Empty);	
			
			
			if(CLEAR_HARD)
				player.SetQuestAdd(QUEST_TYPE.CLEAR_HARD, string.Empty);	
			
			
			if(CLEAR_HELL)
				player.SetQuestAdd(QUEST_TYPE.CLEAR_HELL, string.Empty);
			
			
			if(CLEAR_STAR)
				player.SetQuestAdd(QUEST_TYPE.CLEAR_STAR, string.Empty);
						
			
			// 스테이지 타입별
			if(ZGBlockManager._stageType == STAGE_TYPE.Time)
				player.SetQuestAdd(QUEST_TYPE.CLEAR_TIME, string.Empty);
			else if(ZGBlockManager._stageType == STAGE_TYPE.Invisi)
				player.SetQuestAdd(QUEST_TYPE.CLEAR_TRANSPARENT, string.Empty);
			else if(ZGBlockManager._stageType == STAGE_TYPE.Boss)
				player.SetQuestAdd(QUEST_TYPE.CLEAR_BOSS, string.Empty);			
		}
	}
	
		// 블락 쌓기
	public static void BLOCKING()
	{
		// These event reporters use PlayerCharacter without a null check, so a player character
		// must already be set.
		KZPlayerData.GetInstance().PlayerCharacter.SetQuestAdd(QUEST_TYPE.BLOCKING, string.Empty);
	}
	
	// 동전 획득
	public static void GET_COIN(int count)
	{
		// Unlike the other reporters, this passes count to SetQuestAdd as an extra argument.
		KZPlayerData.GetInstance().PlayerCharacter.SetQuestAdd(QUEST_TYPE.GET_COIN, string.Empty, count);
	}
	
	// FEVER 진입
	public static void ENTER_FEVER()
	{
		KZPlayerData.GetInstance().PlayerCharacter.SetQuestAdd(QUEST_TYPE.ENTER_FEVER, string.Empty);
	}
	
	// 물약 사용 횟수
	public static void USE_POTION()
	{
		KZPlayerData.GetInstance().PlayerCharacter.SetQuestAdd(QUEST_TYPE.USE_POTION, string.Empty);
	}
	
	// 캐릭터 레벨 업 횟수
	public static void LEVEL_UP()
	{
		KZPlayerData.GetInstance().PlayerCharacter.SetQuestAdd(QUEST_TYPE.LEVEL_UP, string.Empty);
	}
	
	/// <summary>
	/// Returns false only for map 1 stage 1 or 2: (1,2) gives false, while (1,3) and (2,1) give
	/// true.
	/// </summary>
	public static bool Checked_Map1Stage1_2(int map, int stage)
	{
		if(map == 1)
		{
			if(stage == 1 || stage == 2)
				return false;
		}
		
		return true;
	}
}
