/*
 * Holds a list of animator controllers assigned in the Inspector and looks one up by exact asset
 * name.
 */
using UnityEngine;
using System.Collections.Generic;

public class ZGControllerLoad : MonoBehaviour {

    [HideInInspector]
    public List<string> _subFolder = new List<string>();

    public List<RuntimeAnimatorController> _ctrlList = new List<RuntimeAnimatorController>();
    public RuntimeAnimatorController Find(string fileName)
    {

        for (int i = 0; i < _ctrlList.Count; i++)
        {
            if (_ctrlList[i].name.Equals(fileName))
            {
                return _ctrlList[i];
            }
        }

        // With no match, the name is built into a message, the message is passed to
        // ZGLog.LogError, and null is returned.
        string message = ZGLog.Msg("Controller name is null => File Name : ", fileName);
        ZGLog.LogError(message);
        return null;
    }
}
