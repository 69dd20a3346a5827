/*
 * Spawns floating damage numbers. The static OnDamage forwards to the instance registered in Awake
 * and does nothing if none exists. Damage clones the named prefab under this transform and hands
 * it the UI camera, target, amount and critical flag.
 */
using UnityEngine;

public class ZGPlayerDamage : MonoBehaviour 
{
	private static ZGPlayerDamage _instance = null;

	public Camera _uiCamera;

	void Awake()
	{
		_instance = this;
	}

	public static void OnDamage(Transform target, int damage, bool isCri, string prefabName = "Damage")
	{
		if(_instance != null)
		{
			_instance.Damage(target,damage, isCri, prefabName);
		}
	}
	
	public void Damage(Transform target, int damage, bool isCri, string prefabName)
	{
		// A name for which GetPrefab returns null produces no popup.
		Transform prefab = ZGDataContainer.GetPrefab(prefabName);
		if(prefab != null)
		{
			
			Transform copy = GameObject.Instantiate(prefab);
			
			if(copy != null)
			{
				copy.parent = transform;
				copy.localScale = Vector3.one;
				
				ZGDamageItem damageItem = copy.GetComponent<ZGDamageItem>();
				
				if(damageItem != null)                                                                            
				{
					damageItem.Init(_uiCamera, target, damage, isCri);
				}
			}
		}
	}
}
