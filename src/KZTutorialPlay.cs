/*
 * Runs the in-play tutorial as a chain of steps kept in static state, with _instance set in Awake.
 * Each game event calls Next with the step it completes. Only when that step is the awaited one
 * does Next hide every hint and open a tutorial popup. The popup's close callback runs StepStart
 * for the next step, which shows hint n - 1 for step n, allows counters from step 4 and opens the
 * end popup at step 6.
 */
using UnityEngine;
using System.Collections.Generic;

public class KZTutorialPlay : MonoBehaviour
{
	// 단계별 안내 (1 이동, 2 공격, 3 방패, 4 반격, 5 포션)
	public List<GameObject> tutorialList;

	public static bool IsCounterPossible = false;
	private static KZTutorialPlay _instance = null;
	private static int _step = -1;

	public static bool IsTutorial
	{
		get { return KZTutorialLobby.isTutorial; }
	}

	void Awake()
	{
		_instance = this;
		ObjActive(0);
	}

	void ObjActive(int step)
	{
		for (int i = 0; i < tutorialList.Count; i++)
			tutorialList[i].SetActive(i == step - 1);
	}

	public void TutorialStart()
	{
		IsCounterPossible = false;
		_step = 0;
		Next(0, "PlayStart");
	}

	/// <summary>
	/// 기다리던 단계면 설명을 열고, 닫히면 다음 단계
	/// </summary>
	static void Next(int step, string ID)
	{
		if (_step != step)
			return;

		// -1 matches no step, so repeated events are ignored while the popup is open.
		_step = -1;
		_instance.ObjActive(0);
		KZPopup.Instance.OnOpenTutorial(ID, () => _instance.StepStart(step + 1));
	}

	void StepStart(int step)
	{
		_step = step;
		IsCounterPossible = step >= 4;
		ObjActive(step);

		// 튜토리얼 끝 (GOAL 은 무시되므로 여기서 클리어)
		if (step == 6)
			ZGUIManager.OnOpenEndPopup(true);
	}

	public static void MonsterAttack() { Next(1, "PlayAttack"); }
	public static void MonsterKillOk() { Next(2, "PlayShield"); }
	public static void ShieldOK() { Next(3, "PlayCounter"); }
	public static void CounterOK() { Next(4, "PlayPotion"); }
	public static void ClkPotion() { Next(5, "PlayEnd"); }

	public static void TrapDamage()
	{
		if (KZTutorial.TutorialPlay == false)
			KZPopup.Instance.OnOpenTutorial("PlayTrap", null);
	}

	public static void TimeAttackMode(ZGUIManager ui)
	{
		KZPopup.Instance.OnOpenTutorial("TimeAttackMode", null);
	}

	public static void InvisiMode(ZGUIManager ui)
	{
		KZPopup.Instance.OnOpenTutorial("InvisiMode", null);
	}
}
