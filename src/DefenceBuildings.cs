/*
 * Runs a defence building's turret and health. While the building is alive, it fires a projectile
 * at the current _enemy, which is set from outside, every two seconds. Damage lowers health and
 * the slider, and Update marks the building dead on the first frame that health is at or below
 * zero.
 */
using UnityEngine;
using UnityEngine.UI;
public class DefenceBuildings : MonoBehaviour
{
    public float _health;
    public float timeBtwShots;

    public float _bulletDamage;
    public bool _isDead;
    public Transform _enemy;
    public Transform[] _damagePoint;

    public Transform _bulletPosition;
    public GameObject projectile;


    public Slider _healthSlider;
    public SpriteRenderer _buildingImage;

    public Sprite _deadSprites;

    public ParticleSystem _muzzle;
    public AudioSource _shootSound;
    void Start()
    {
        // The starting health becomes the slider's full value.
        _healthSlider.maxValue = _health;
        _healthSlider.value = _health;

        // Without a saved SFX setting, the AudioSource keeps its own volume.
        if (PlayerPrefs.HasKey("SFX"))
        {
            _shootSound.volume = PlayerPrefs.GetFloat("SFX");
        }
    }


    void Update()
    {
        if (_isDead == false)
        {
            if (_enemy != null)
            {
                UpdateShootTime();
            }

            if (_health <= 0)
            {
                Destroyed();
            }
        }
       


    }


    /// <summary>
    /// Damage Taker 
    /// pass in damage from enemies
    /// </summary>
    /// <param name="Damage"></param>
    public void Damage(float Damage)
    {
        _health -= Damage;
        _healthSlider.value = _health;
    }


    /// <summary>
    /// Destroyed function
    /// Disable components
    /// </summary>
    private void Destroyed()
    {
        // Retagged Dead; _isDead stops Update from shooting or calling this again.
        gameObject.tag = "Dead";
        _healthSlider.gameObject.SetActive(false);
        _isDead = true;
        _buildingImage.sprite = _deadSprites;

    }

    private void UpdateShootTime()
    {
        // The countdown runs only while an enemy is set. A shot resets it to 2, so if it starts at
        // 0 the first shot is immediate and later shots come every 2 seconds of continued
        // targeting.
        if(timeBtwShots <= 0)
        {
            timeBtwShots = 2;
            _muzzle.Play();
            _shootSound.Play();
            GameObject _bullet = Instantiate(projectile, _bulletPosition.position, _bulletPosition.rotation);
            // Copies the projectile's damage into _bulletDamage and hands the projectile its
            // target.
            _bulletDamage = _bullet.GetComponent<Projectile>()._damage;
            _bullet.GetComponent<Projectile>()._enemy = _enemy.gameObject;
            Debug.Log("Fire Shooted");
        }
        else
        {
            timeBtwShots -= Time.deltaTime;
        }
    }
}
