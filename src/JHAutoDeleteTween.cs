/*
 * Destroys the GameObject it is attached to whenever AudoDelete is called.
 */
using UnityEngine;

public class JHAutoDeleteTween : MonoBehaviour {
	
	public void AudoDelete()
	{
		Destroy(this.gameObject);
	}
}
