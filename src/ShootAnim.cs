/*
 * Relays Shoot and StopShoot calls made on this object to the TroopAI assigned in _troopAI.
 */
using UnityEngine;

public class ShootAnim : MonoBehaviour
{
    public TroopAI _troopAI;
    public void Shoot()
    {
        _troopAI.ShootOnAnimation();
    }

    public void StopShoot()
    {
        _troopAI.StopMuzzle();
    }
}
