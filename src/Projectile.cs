/*
 * Moves a projectile toward one of its target's hit points and deals damage when it touches an
 * opposing object. The GameObject's tag picks the side: Team01Projectile hits objects tagged
 * Team02, which are troops or defence buildings, and Team02Projectile hits objects tagged Team01,
 * which are troops or vehicles. _enemy must be assigned before Start runs, because Start reads the
 * hit points from it. The projectile destroys itself on impact, when the target is gone, or when
 * the target's health reaches zero.
 */
using UnityEngine;

public class Projectile : MonoBehaviour
{
    public Troop_Behaviour _troopBehaviour;
    public float _speed;
    public float _damage;
    public Transform[] _enemyHitpoint;
    public GameObject _enemy;

    /// <summary>
    /// Fixed in Start, so the projectile flies to where the hit point was at launch, not where it
    /// is now.
    /// </summary>
    [SerializeField] private Vector2 _target;


    void Start()
    {
        // A projectile with neither tag never has _enemyHitpoint filled from the enemy, so Start
        // uses whatever array was set in the Inspector.
        if (this.gameObject.tag == "Team01Projectile")
        {
            if (_enemy.GetComponent<TroopAI>() != null)
            {
                _enemyHitpoint = _enemy.GetComponent<TroopAI>()._damagePoint;
            }
            else if (_enemy.GetComponent<DefenceBuildings>() != null)
            {
                _enemyHitpoint = _enemy.GetComponent<DefenceBuildings>()._damagePoint;
            }

        }
        else if (this.gameObject.tag == "Team02Projectile")
        {
            if (_enemy.GetComponent<TroopAI>() != null)
            {
                _enemyHitpoint = _enemy.GetComponent<TroopAI>()._damagePoint;
            }
            else
            {
                // Any Team01 target without TroopAI is assumed to carry a VehicleController.
                _enemyHitpoint = _enemy.GetComponent<VehicleController>()._damagePoint;
            }
        }

        // The int overload of Random.Range excludes its upper bound, so this picks index 0, 1 or
        // 2, and the target needs at least three hit points.
        Transform temp = _enemyHitpoint[Random.Range(0, 3)];
        _target = new Vector2(temp.position.x, temp.position.y);
    }

    void Update()
    {
        if (_enemyHitpoint.Length == 0)
        {
            // Destroy only takes effect at the end of the frame, so the move and the health check
            // below still run this frame.
            Destroy(this.gameObject);
        }

        else if (_enemy == null)
        {
            Destroy(this.gameObject);
        }
        
        // Moves at most _speed * deltaTime per frame and stops exactly on _target once it is
        // within one step.
        this.transform.position = Vector2.MoveTowards(this.transform.position, _target, _speed * Time.deltaTime);

        projectileDestroy();
    }

    /// <summary>
    /// Removes the projectile once its target's health is zero or below, so shots already in flight
    /// do not land on a dead target. It checks TroopAI first, then VehicleController, then
    /// DefenceBuildings.
    /// </summary>
    void projectileDestroy()
    {
        if (_enemy != null)
        {
            if (_enemy.GetComponent<TroopAI>() != null)
            {
                if (_enemy.GetComponent<TroopAI>()._health <= 0)
                {
                    Destroy(this.gameObject);
                }
            }
            else if (_enemy.GetComponent<VehicleController>() != null)
            {
                if (_enemy.GetComponent<VehicleController>()._health <= 0)
                {
                    Destroy(this.gameObject);
                }
            }
            else if (_enemy.GetComponent<DefenceBuildings>() != null)
            {
                if (_enemy.GetComponent<DefenceBuildings>()._health <= 0)
                {
                    Destroy(this.gameObject);
                }
            }
        }
    }

    private bool _runCor = true;

    /// <summary>
    /// Damage is applied once per contact, and the projectile is destroyed in the same branch, so
    /// one shot hits one collider.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (this.gameObject.tag == "Team01Projectile")
        {
            if (collision.tag == "Team02")
            {
                if (collision.GetComponent<TroopAI>() != null)
                {
                    collision.GetComponent<TroopAI>().Damage(_damage);
                    Destroy(this.gameObject);
                }
                else if (collision.GetComponent<DefenceBuildings>() != null)
                {
                    collision.GetComponent<DefenceBuildings>().Damage(_damage);
                    Destroy(this.gameObject);
                }
            }
        }
        else if(this.gameObject.tag == "Team02Projectile")
        {
            if (collision.tag == "Team01")
            {
                if (collision.GetComponent<TroopAI>() != null)
                {
                    collision.GetComponent<TroopAI>().Damage(_damage);
                    Destroy(this.gameObject);
                }
                else 
                {
                    // Every Team01 hit that is not a troop is treated as a vehicle.
                    collision.GetComponent<VehicleController>().Damage(_damage);
                    Destroy(this.gameObject);
                }
            }
        }
    }
}
