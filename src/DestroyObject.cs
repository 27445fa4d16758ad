/*
 * Destroys its own GameObject _destroyTimer seconds after it starts.
 */
using UnityEngine;

public class DestroyObject : MonoBehaviour
{
    public float _destroyTimer;

    private void Start()
    {
        Destroy(gameObject, _destroyTimer);
    }

}
