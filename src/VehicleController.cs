/*
 * Holds a vehicle's health; Damage subtracts from it and destroys the vehicle once health reaches
 * zero or below.
 */
using UnityEngine;

public class VehicleController : MonoBehaviour
{
    public float _health;
    public Transform[] _damagePoint;

    public void Damage(float Damage)
    {
        _health -= Damage;

        if (_health <= 0)
        {
            Destroy(gameObject);
        }
    }
}
