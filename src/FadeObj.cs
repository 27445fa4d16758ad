using UnityEngine;

public class FadeObj : MonoBehaviour
{
    public ParticleSystem _particle;

    public float _rate;
    // Start is called before the first frame update
    void Start()
    {
        _particle = GetComponent<ParticleSystem>();
    }

    // Update is called once per frame
    void Update()
    {
        // Rate drops by 5 per second; starting at 10, emission stops after about 2 s and updates
        // cease once below zero.
        if(_rate >= 0)
        {
            _rate -= Time.deltaTime * 5;

            var emission = _particle.emission;
            emission.rateOverTime = _rate;
        }
    }
}
