using UnityEngine;
using UnityEngine.UI;

public class TroopAI : MonoBehaviour
{
    public Transform _enemy;
    public float _health;
    public float _moveSpeed;
    public float _bulletDamage;
    public float timeBtwShots;
    public Slider _healthSlider;
    public Transform[] _damagePoint;

    public GameObject projectile;
    public Transform _bulletPosition;
    public ParticleSystem _muzzle;
    public AudioSource _shootSound;
    // Sits on the ShootAnim child; the "Shoot" clip's events call ShootOnAnimation and StopMuzzle.
    public Animator _animator;

    private bool _isDead;
    private bool _inTrench;
    private float _shotTimer;

    void Start()
    {
        if (PlayerPrefs.HasKey("SFX"))
        {
            _shootSound.volume = PlayerPrefs.GetFloat("SFX");
        }
    }

    void Update()
    {
        if (_isDead)
        {
            return;
        }

        // A fallen building stays in range tagged "Dead"; it is no longer a target.
        if (_enemy != null && _enemy.tag == "Dead")
        {
            _enemy = null;
        }

        if (_enemy != null)
        {
            UpdateShootTime();
        }
        else if (!_inTrench)
        {
            // Team02 spawns turned 180 degrees, so its right points left.
            transform.position += transform.right * (_moveSpeed * Time.deltaTime);
        }
    }

    private void UpdateShootTime()
    {
        // The timer starts at 0, so the first shot is immediate.
        if (_shotTimer <= 0)
        {
            _shotTimer = timeBtwShots;
            _animator.SetTrigger("Shoot");
        }
        else
        {
            _shotTimer -= Time.deltaTime;
        }
    }

    public void ShootOnAnimation()
    {
        _muzzle.Play();
        _shootSound.Play();
        if (_enemy != null && !_isDead)
        {
            GameObject _bullet = Instantiate(projectile, _bulletPosition.position, _bulletPosition.rotation);
            _bullet.GetComponent<Projectile>()._damage = _bulletDamage;
            _bullet.GetComponent<Projectile>()._enemy = _enemy.gameObject;
        }
    }

    public void StopMuzzle()
    {
        _muzzle.Stop();
    }

    /// <summary>
    /// Releases a unit held in a trench.
    /// </summary>
    public void StartCourseInstructed()
    {
        _inTrench = false;
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        EnableUI _trench = collision.GetComponent<EnableUI>();
        if (_trench != null)
        {
            // Team01 holds only in a locked trench; Team02 always holds until charged.
            if (gameObject.tag == "Team02" || _trench._lock)
            {
                _inTrench = true;
            }
        }
    }

    public void Damage(float Damage)
    {
        if (_isDead)
        {
            return;
        }

        _health -= Damage;
        _healthSlider.value = _health;

        if (_health <= 0)
        {
            Dead();
        }
    }

    private void Dead()
    {
        string _team = gameObject.tag;
        gameObject.tag = "Dead";
        _isDead = true;

        if (_team == "Team02")
        {
            LevelManager.Instance.KillCount();
        }
        else if (_team == "Team01")
        {
            LevelManager.Instance.DeathCount();
        }

        Destroy(gameObject, 1f);
    }
}
