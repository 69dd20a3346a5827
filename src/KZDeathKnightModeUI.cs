/*
 * Runs a memory mini-game during a boss skill. Init resets the buttons and the face and starts
 * StartAction, which picks and shuffles a sequence of buttons, flashes all of them, then lights
 * the sequence one at a time before enabling input. Clk_Button checks each tap against the
 * sequence: finishing it plays the success tween, and any wrong tap ends the round with the fail
 * face and tweens. Comlete closes the UI, spawns the skill effect only after a failure, and tells
 * the boss that the skill has ended.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class KZDeathKnightModeUI : MonoBehaviour {

    public KZDeathKnightModeButton[] _buttonList;
    public UISprite _faceSprite;
    public TweenPosition _tweenPos;

    /// <summary>
    /// Position in _indexList of the button the player must tap next.
    /// </summary>
    int _clickCount = 0;
    /// <summary>
    /// Gates Clk_Button: true only from the end of the reveal until the first success or failure.
    /// </summary>
    bool _isClick = false;
    bool _isFail = false;

    KZBossMonster _deathKnight;

    /// <summary>
    /// Button indices of the sequence, in the order they must be tapped.
    /// </summary>
    List<int> _indexList = new List<int>();

    public void Init( KZBossMonster monster) 
    {
        for (int i = 0; i < _buttonList.Length; i++) _buttonList[i].Init();

        _faceSprite.spriteName = "DK_Face_Default";

        transform.localPosition = Vector3.zero;
        _faceSprite.cachedTransform.localScale = Vector3.one;
        _faceSprite.alpha = 1;

        _deathKnight = monster;
        transform.parent.gameObject.SetActive(true);

        StartCoroutine( StartAction() );
    }

    IEnumerator StartAction()
    {
        ZGSoundMgr.PlaySound("07_Boss_Skill");

        _isClick = false;

        _clickCount = 0;

        //3.난이도 설정
        int lv = KZPlayerData.GetInstance().PlayerCharacter.CurrentStageLevel;

        // The sequence length is lv * 2 + 2: 2 buttons at level 0, 4 at level 1, 6 at level 2.
        int indexRange_MIN = lv * 2;
        int indexRange_MAX = indexRange_MIN + 2;

        int clickCount = indexRange_MAX;

        //1.준비
        _indexList.Clear();

        for (int i = 0; i < _buttonList.Length; i++)
            _indexList.Add(i);

        // Removes random indices until clickCount remain; with 8 buttons and a length of 4, four
        // are removed. A length at or above the button count removes none.
        for (int i = clickCount; i < _buttonList.Length; i++)
        {
            int rand = UnityEngine.Random.Range(0, _indexList.Count);
            _indexList.RemoveAt(rand);
        }
        // 500 random swaps then shuffle the kept indices into the tap order.
        for (int i = 0; i < 500; i++)
        {
            int rand1 = UnityEngine.Random.Range(0, _indexList.Count);
            int rand2 = UnityEngine.Random.Range(0, _indexList.Count);
            int tmp = _indexList[rand1];
            _indexList[rand1] = _indexList[rand2];
            _indexList[rand2] = tmp;
        }

        yield return null;

        //2.연출
        for (int i = 0; i < 8; i++)
        {
            // Eight alternating gray and blue frames, 0.2 s apart, flash every button before the
            // reveal.
            for (int j = 0; j < _buttonList.Length; j++)
            {
                if (i % 2 == 0)
                    _buttonList[j].GRAY_Up();
                else
                    _buttonList[j].Blue_Up();
            }

            yield return new WaitForSeconds(0.2f);
        }

        for (int j = 0; j < _buttonList.Length; j++)
            _buttonList[j].GRAY_Up();

        yield return new WaitForSeconds(0.2f);

        // Lights each sequence button in turn for 0.5 s, returning the previous one to gray first.
        for (int i = 0; i < _indexList.Count; i++)
        {
            if (i != 0)
                _buttonList[_indexList[i - 1]].GRAY_Up();

            _buttonList[_indexList[i]].Blue_Down();

            yield return new WaitForSeconds(0.5f);
        }

        yield return new WaitForSeconds(0.2f);

        for (int j = 0; j < _buttonList.Length; j++)
            _buttonList[j].GRAY_Up();

        _isClick = true;
    }

    public void Clk_Button(GameObject Button)
    {
        if( _isClick == false )
        {
            return;
        }

        // Compares the tapped object with the sprite object of the expected button.
        if ( _buttonList[_indexList[_clickCount]]._button.cachedGameObject == Button)
        {
            _buttonList[_indexList[_clickCount++]].Blue_Down();

            // The last correct tap ends the round as a success.
            if (_clickCount == _indexList.Count)
            {
                _isFail = false;
                _isClick = false;

                _faceSprite.spriteName = "DK_Face_Complete";

                _tweenPos.ResetToBeginning();
                _tweenPos.PlayForward();
                _tweenPos.enabled = true;

                // Success passes false to SetAction; a failure passes true below.
                ZGPlayer.player.SetAction( false );
            }
        }
        else
        {
            _isClick = false;

            _faceSprite.spriteName = "DK_Face_Fail";

            _isFail = true;

            // Restarts every tweener on the face sprite to play the fail animation.
            UITweener[] tws = _faceSprite.GetComponents<UITweener>();
            for (int i = 0; i < tws.Length; i++)
            {
                tws[i].ResetToBeginning();
                tws[i].PlayForward();
                tws[i].enabled = true;
            }

            ZGPlayer.player.SetAction( true );

            return;
        }
    }

    /// <summary>
    /// Hides the parent holder. After a failure it places the skill effect under the effect camera
    /// at z 10 and links it to the boss. DeathKnight_SKillEnd runs after both outcomes.
    /// </summary>
    public void Comlete()
    {
        transform.parent.gameObject.SetActive(false);

        if (_isFail == true)
        {
            Transform t = ZGDataContainer.GetPrefab("07_Boss_skill_3");

            if ( t != null)
            {
                Transform skillEffect = KZUTIL.Instantiate<Transform>( t, KZPlayerInfoUI.EffectCamera );

                skillEffect.localPosition = Vector3.forward * 10f;

                KZBossDeathKnightSkillAni _SkillAni = skillEffect.GetComponent<KZBossDeathKnightSkillAni> ();

                _SkillAni.InitLink( _deathKnight );
            }
        }

        _deathKnight.DeathKnight_SKillEnd();
    }
}
