/*
 * Runs a tutorial dialogue: Play looks up tutorial data by ID and shows its lines one at a time,
 * each Clk_Talk tap moving to the next. For each line, Next picks the speaker, and SetUI tints
 * that character white and the other gray, sets the localized text and hides the touch objects,
 * which TouchObjectEnable shows again 1.2 seconds later. TutorialPlay stays true from Play until
 * the last line is passed, when the object hides and the callback runs.
 */
using UnityEngine;
using System.Collections;

public class KZTutorial : MonoBehaviour
{
	public UILabel _textLabel;
	public KZTutorialUiLinker _zig;
	public KZTutorialUiLinker _zag;
	public GameObject[] _touchObject;
	
	KZTutorialUiLinker _enableChar;
	KZTutorialUiLinker _disableChar;

	int _textIndex;
	KZTutorialDataItem[] _textArray;
	KZTutorialData _tutorialData;
	System.Action _action;
	
	#region KZ튜토리얼 실 코드
	
	public static bool TutorialPlay = false;
	
	public void Play(string ID, System.Action action)
	{
		TutorialPlay = true;
		
		_action = action;
		_tutorialData = ZGDataContainer.GetTutorialData(ID);

		// If no data is found, nothing is shown, the callback never runs and TutorialPlay stays
		// true.
		if (_tutorialData != null)
		{
			_textIndex = 0;
			_textArray = _tutorialData.textList.ToArray();
			Next();
		}
    }
	
	
	void Next()
	{
		if (_textIndex >= _textArray.Length)
		{
			gameObject.SetActive(false);

			if (null != _action)
			{
				_action();
			}
			
			TutorialPlay = false;
		}
		else
		{
			enumKZCHARACTER type = enumKZCHARACTER.NONE;

			// A target of "Select" shows the player's own character; "Zig" picks Zig, and any
			// other target picks Zag.
			if (false == _textArray[_textIndex].Target.Equals("Select"))
			{
				type = _textArray[_textIndex].Target.Equals("Zig") ? enumKZCHARACTER.ZIG : enumKZCHARACTER.ZAG;	
			}
			SetUI(type, _textArray[_textIndex].Text);
				
			_textIndex++;
            // The object is activated before the coroutine starts because Unity cannot start a
            // coroutine on an inactive GameObject.
            gameObject.SetActive(true);


            StartCoroutine(TouchObjectEnable());

        }
	}

	void SetUI(enumKZCHARACTER character, string text)
	{
		switch (character)
		{
			case enumKZCHARACTER.ZIG:
				_enableChar = _zig;
				_disableChar = _zag;
				break;
			case enumKZCHARACTER.ZAG:
				_enableChar = _zag;
				_disableChar = _zig;
				break;
			case enumKZCHARACTER.NONE:
				// The Zig slot shows the player's own character and the Zag slot the other one,
				// and the Zag sprite is then hidden.
				_zig._characterSprite.spriteName = KZPlayerData.GetInstance().PlayerCharacterType == enumKZCHARACTER.ZIG ? "lobby_zig" : "lobby_zag";
				_zag._characterSprite.spriteName = KZPlayerData.GetInstance().PlayerCharacterType == enumKZCHARACTER.ZIG ? "lobby_zag" : "lobby_zig";

				_zag._characterSprite.gameObject.SetActive(false);

				_enableChar = _zig;
				_disableChar = _zag;
				break;
		}
		
		if (null != _enableChar)
		{
			_enableChar._characterSprite.color = Color.white;
			_enableChar._talkTrail.SetActive(true);
		}
		
		if (null != _disableChar)
		{
			_disableChar._characterSprite.color = Color.gray;
			_disableChar._talkTrail.SetActive(false);
		}

		_textLabel.text = ZGLocalize.Text(text);
		
		for (int i=0; i<_touchObject.Length; ++i)
		{
			_touchObject[i].SetActive(false);
		}
		
	}
	
	IEnumerator TouchObjectEnable()
	{
		yield return new WaitForSeconds(1.2f);
		
		for (int i=0; i<_touchObject.Length; ++i)
		{
			_touchObject[i].SetActive(true);
		}
	}
	
	
	#endregion
	
	#region UI Function

	public void Clk_Talk()
	{
		Next();
	}
	
	#endregion
}
