/*
 * Enforces a wait between lucky-wheel spins. rewardClicked stores the spin time in PlayerPrefs and
 * starts the countdown. Start recomputes what is left after a restart, and Update counts down in
 * unscaled time and re-enables the wheel's button at zero.
 */
using UnityEngine;

public class LuckWheelTimer : MonoBehaviour
{
    public static LuckWheelTimer Instance;
    public WheelSpin _wheelSpin;
    // Seconds between spins.
    public float _waitTime;

    private float _timeLeft;
    private bool _waiting;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        // A wait still running from the last spin keeps the spin button off.
        if (PlayerPrefs.HasKey("LuckWheelTime"))
        {
            System.DateTime _spinTime = System.DateTime.FromBinary(long.Parse(PlayerPrefs.GetString("LuckWheelTime")));
            // Example: with a 60-second wait and a spin 45 seconds ago, 15 seconds remain. A
            // result of zero or below means the wait is over, and the button is left as it is.
            _timeLeft = _waitTime - (float)(System.DateTime.Now - _spinTime).TotalSeconds;
            if (_timeLeft > 0)
            {
                _wheelSpin._spin.interactable = false;
                _waiting = true;
            }
        }
    }

    void Update()
    {
        if (_waiting)
        {
            _timeLeft -= Time.unscaledDeltaTime;
            if (_timeLeft <= 0)
            {
                _waiting = false;
                _wheelSpin.EnableButton();
            }
        }
    }

    public void rewardClicked()
    {
        PlayerPrefs.SetString("LuckWheelTime", System.DateTime.Now.ToBinary().ToString());
        _timeLeft = _waitTime;
        _waiting = true;
    }
}
