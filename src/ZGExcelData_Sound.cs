/*
 * Serializable pair of an audio clip and the volume set for it.
 */
using UnityEngine;

[System.Serializable]
public class ZGExcelData_Sound
{
    public AudioClip CLIP;
    public float VOLUME;
}
