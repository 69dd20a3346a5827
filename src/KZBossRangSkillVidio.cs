/*
 * Slides a boss skill panel in or out with NGUI's SpringPosition and can also fire an animator
 * trigger. OnVidio always activates the panel first. Sliding in springs it to Vector3.zero.
 * Sliding out springs it 670 units left and deactivates it once the spring finishes.
 */
using UnityEngine;

/// <summary>
/// 보스 레인지 스킬 연출
/// </summary>
public class KZBossRangSkillVidio : MonoBehaviour
{
    #region Properties
    public GameObject _moveObject;
    public Animator _animator;
    #endregion

    #region Method
    //=========================================================================================//
    // 메소드                                                                                                                    
    //=========================================================================================//
    public void OnVidio(bool isActive , string trigger)
    {
        _moveObject.gameObject.SetActive(true);
        if (isActive)
        {
            In();
        }
        else
        {
            Out();
        }
        if (!string.IsNullOrEmpty(trigger))
        {
            _animator.SetTrigger(trigger);
        }
    }

    private void In()
    {
        SpringPosition action = SpringPosition.Begin(_moveObject, Vector3.zero, 10f);
        // Clears any Finished callback left by an earlier Out, so an In that interrupts a
        // slide-out does not hide the panel when it settles.
        action.onFinished = null;
    }

    private void Out()
    {
        SpringPosition action = SpringPosition.Begin(_moveObject, Vector3.left * 670f, 10f);
        action.onFinished = Finished;
    }

    private void Finished()
    {
        _moveObject.gameObject.SetActive(false);
    }
    #endregion
}
