/*
 * Block trap that hurts the player while an attack window is open; Attack and AttackEnd open and
 * close it. During the window, a player is hit when grounded, alive, on the same z and on the
 * trap's block. Time and fever stages kill outright, while other stages deal a share of max HP.
 * After a hit the window closes.
 */
using UnityEngine;

public class ZGTrap : MonoBehaviour {
    protected Transform _thisTRS;
    protected bool _isAttack;

    protected ZGExcelData_Trap _trapData = new ZGExcelData_Trap();
	// Use this for initialization
	private void Start ()
    {
        _thisTRS = transform;
	}

    public virtual void SetZGStatus(ZGExcelData_Trap trap)
    {
        trap.Copy(_trapData);
    }

    private void Attack()
    {
        _isAttack = true;
    }

    private void AttackEnd()
    {
        _isAttack = false;
    }

	// Update is called once per frame
	private void LateUpdate ()
    {
        if (_isAttack)
        {
            if (_thisTRS.position.z == ZGPlayer.player.cachedTransform.position.z)
            {
                if (!ZGPlayer.player._isJump)
                {
                    if (ZGPlayer.player._characterState == CHARACTER_STATE_TYPE.LIFE)
                    {
                        // The trap's grandparent must be the current block's transform.
                        if (ZGBlockManager._currentBlock._thisTRS == _thisTRS.parent.parent)
                        {
                            if (!ZGPlayer.player.TEST_MODE ||  !ZGPlayer.player._isBlinkMode)
                            {
                                // Time and fever stages kill outright; other stages take 10% of
                                // max HP, reduced by the trap-reduction skill.
                                if (ZGBlockManager._stageType == STAGE_TYPE.Time ||
                                    ZGBlockManager._stageType == STAGE_TYPE.Fever)
                                {
                                    ZGPlayer.player.SetState((int)CHARACTER_STATE_TYPE.TIME_DIE);
                                }
                                else
                                {
                                    // Example: MaxHP 500 gives 50; with TRP_DEC 0.2 it becomes 40.
                                    float attack = KZPlayerData.GetInstance().PlayerCharacter.MaxHP * .1F;
                                    attack -= attack * KZPlayerData.GetInstance().PlayerCharacter.GetSkillValue( ITEM_SKILL.TRP_DEC);
                                    // Marks the no-trap quest condition as failed.
                                    PlayerQuestInGameCheckedClass.CLEAR_NO_TRAP = false;
                                    // If ObjectDamage returns true, the player is set to TIME_DIE.
                                    if (ZGPlayer.player.ObjectDamage((int)attack))
                                    {
                                        ZGPlayer.player.SetState((int)CHARACTER_STATE_TYPE.TIME_DIE);
                                    }

                                    if (KZTutorialPlay.IsTutorial)
                                    {
                                        KZTutorialPlay.TrapDamage();
                                    }
                                }
                                // Closing the window here limits each attack to a single hit.
                                _isAttack = false;
                            }
                        }
                    }
                }
            }
        }
	}
}
