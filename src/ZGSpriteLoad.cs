/*
 * Holds sprites assigned in the Inspector and returns the first whose name equals fileName
 * exactly. When none matches, it builds a message, passes it to ZGLog.LogError and returns null.
 */
using UnityEngine;
using System.Collections.Generic;

public class ZGSpriteLoad : MonoBehaviour {

    [HideInInspector]
    public List<string> _subFolder = new List<string>();
    public List<Sprite> _spriteList = new List<Sprite>();
    public Sprite GetSprite(string fileName)
    {

        for (int i = 0; i < _spriteList.Count; i++)
        {
            if (_spriteList[i].name.Equals(fileName))
            {
                return _spriteList[i];
            }
        }

        string message = ZGLog.Msg("sprite name is null => File Name : ", fileName);
        ZGLog.LogError(message);
        return null;
    }
}
