/*
 * Spawns a floating coin label from the Coin Label prefab under the registered instance, giving it
 * the text, the player's position and the UI camera.
 */
using UnityEngine;

public class KZTakeCoinUI : MonoBehaviour 
{
	private static KZTakeCoinUI _instance = null;

	public Camera	_uiCamera;
	
	Transform _thisTRS;

	void Awake()
	{
		_instance = this;		
		_thisTRS = transform;
	}

	public static void OnCoin(string coin)
	{
		KZCoinLabel copy =  KZUTIL.Instantiate<KZCoinLabel>(ZGDataContainer.GetPrefab("Coin Label"), _instance._thisTRS);
		if(copy != null)
		{
			copy.Init(coin, ZGPlayer.player.cachedTransform.position, _instance._uiCamera);
		}
	}
}
