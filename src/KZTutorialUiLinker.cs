/*
 * Pairs a tutorial character's speech trail with its sprite for KZTutorial.
 */
using UnityEngine;

[System.Serializable]
public class KZTutorialUiLinker
{
    public GameObject _talkTrail;
    public UISprite _characterSprite;
}
