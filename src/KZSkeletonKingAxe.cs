/*
 * Slime king missile variant whose Start aims its direction at the player on the x-y plane.
 */
using UnityEngine;

public class KZSkeletonKingAxe : KZSlimeKingMissile {
    private void Start()
    {
        _dirVec.x = ZGPlayer.player.cachedTransform.position.x - _thisTRS.position.x;
        _dirVec.y = ZGPlayer.player.cachedTransform.position.y - _thisTRS.position.y; 
        _dirVec.z = 0;
        _dirVec.Normalize();
    }
}
