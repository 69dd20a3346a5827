/*
 * A coin or gem pickup. Unless _isAction is set, Awake reads the current map's Block table row and
 * rolls whether this is a gem (never during the tutorial). Otherwise it rolls a coin amount from
 * the bronze, silver or gold range, then picks an idle animation tier. Take credits coins or gems,
 * moves the visual under a given parent and plays a jump animation. ChangeAnimation destroys the
 * object when an animation reports 100.
 */
using UnityEngine;

public class ZGCoin : ZGCharacter
{
	public int			_coinCount;
	public Animator		_animator;

	[HideInInspector]
	public bool			_isAction;

	bool				_isGem;

	#region 코인 Idle Ani
	void SetIdleAnimator(int coinCnt)
	{
		// Tiers are tested in order, so the silver check only sees counts above 10: 5 gives 0, 30
		// gives 1 and 60 gives 2, while gems give 3.
		if(!isGem)
		{
			if(isBronze) // 철 1
			{
				_animator.SetInteger("Change",0);
			}
			else if(isSilver)// 은 10 50 
			{
				_animator.SetInteger("Change",1);
			}
			else // 금
			{
				_animator.SetInteger("Change",2);
			}
		}
		else // 보석
		{
			_animator.SetInteger("Change",3);
		}
	}

	bool isBronze
	{
		get{ return _coinCount <= 10;}
	}

	bool isSilver
	{
		get{ return _coinCount < 50;}
	}

	bool isGold
	{
		get{ return _coinCount >= 50;}
	}

	public bool isGem
	{
		get{ return _isGem;}
	}

	void SetJumpAnimator()
	{
		// Jump states reuse the idle tiers offset by 100, from 100 to 103.
		if(!isGem)
		{
			if(isBronze) // 철 1
			{
				_animator.SetInteger("Change",100);
			}
			else if(isSilver)// 은 10 50 
			{
				_animator.SetInteger("Change",101);
			}
			else // 금
			{
				_animator.SetInteger("Change",102);
			}
		}
		else // 보석
		{
			_animator.SetInteger("Change",103);
		}
	}
	#endregion // 코인 Idle Ani
	
	void Awake()
	{
		if(!_isAction)
		{
			int currentMap = KZPlayerData.GetInstance().PlayerCharacter.CurrentMap;
			// The row id is B0 followed by the map number padded to two digits, e.g. map 5 gives
			// B005.
			string id = string.Format("B0{0}",currentMap.ToString("D2"));
			ZGExcelData_Block data = (ZGExcelData_Block)ZGDataContainer.GetExcelData("Block", id, null);
			// If the table row is missing, or a roll lands above the summed rates, the count stays
			// 0 and shows as bronze.
			_coinCount = 0;
			if(data != null)
			{
				if(Random.Range(0, 100) < data.GEM_RATE &&
				   KZTutorialPlay.IsTutorial == false)
				{
					_isGem = true;
				}
				else
				{
					_isGem = false;

					// A single roll in 0 to 99 walks the cumulative rates; with bronze 50 and
					// silver 30, 0 to 49 is bronze, 50 to 79 silver and 80 up is tested against
					// gold.
					float rand = Random.Range(0,100);
					if(rand < data.BRONZE_RATE)
					{
						// Adding 1 makes the table maximum reachable, since integer Random.Range
						// excludes its upper bound.
						_coinCount = UnityEngine.Random.Range(data.BRONZE_MIN, data.BRONZE_MAX + 1);
					}
					else if(rand < data.BRONZE_RATE + data.SILVER_RATE)
					{
						_coinCount = UnityEngine.Random.Range(data.SILVER_MIN, data.SILVER_MAX + 1);
					}
					else if(rand < data.BRONZE_RATE + data.SILVER_RATE + data.GOLD_RATE)
					{
						_coinCount = UnityEngine.Random.Range(data.GOLD_MIN, data.GOLD_MAX + 1);
					}
				}

				SetIdleAnimator(_coinCount);
			}
		}
	}

	public void Take(Transform parent, Vector3 pos, int takeCnt, bool monsterCoin)
	{
		// Monster drops replace the rolled amount with takeCnt and always count as coins.
		if(monsterCoin)
		{
			_coinCount = takeCnt;
			_isGem = false;
		}

		KZTakeCoinUI.OnCoin(takeCnt.ToString ());

		SetJumpAnimator();
		_characterDirectionTRS.parent = parent;
		_characterDirectionTRS.localScale = Vector3.one;
		_characterDirectionTRS.localPosition = pos;

		// Coins also feed the fever total and the coin quest check, while gems only raise the gem
		// balance.
		if(!isGem)
		{
			KZPlayerData.GetInstance ().Coin += takeCnt;
			
			if (KZFeverUI.IsFever)
			{
				KZFeverUI._feverCoinCount += takeCnt;
			}
			PlayerQuestInGameCheckedClass.GET_COIN(takeCnt);
		}
		else
		{
			KZPlayerData.GetInstance().Gem += takeCnt;
		}

		// Clears the current block's coin reference once the coin is taken.
		if(ZGBlockManager._currentBlock._coinTRS != null)
		{
			ZGBlockManager._currentBlock._coinTRS = null;
		}
	}

	public override void PlaySound_DIE()
	{

	}

	public override void PlaySound_DAMAGE()
	{
		ZGSoundMgr.PlaySound("coin");
	}

    public void ChangeAnimation(int dieType)
    {
        // 100 is the first jump state value; receiving it ends the coin's life.
        if (dieType == 100)
        {
            Destroy(gameObject);
        }
    }
}
