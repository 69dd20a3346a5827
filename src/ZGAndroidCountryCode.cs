/*
 * On Awake, stores the string returned by a static Java GetTest call in _CODE.
 */
using UnityEngine;

public class ZGAndroidCountryCode : MonoBehaviour
{
	public static string _CODE;
	
	void Awake()
	{
		AndroidJavaClass jclass = new AndroidJavaClass ("com.solrinia.JarTest.Main");
		
		if(jclass != null)
		{
			_CODE = jclass.CallStatic<string>("GetTest");
		}
	}
}
