/*
 * Component holding a bundle version string that can be edited in the Inspector.
 */
using UnityEngine;

public class ZGBundleVersionData : MonoBehaviour {


    public string BundleVersion = string.Empty;
}
