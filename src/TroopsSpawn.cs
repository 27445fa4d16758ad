/*
 * Flies a spawned air unit toward the game manager's air-unit end point once _justSpawned is
 * cleared, and destroys the unit on arrival.
 */
using UnityEngine;

public class TroopsSpawn : MonoBehaviour
{
    // Crosshairs clears this once the target marker is placed.
    public bool _justSpawned = true;
    public float _speed;

    void Update()
    {
        if (_justSpawned)
        {
            return;
        }

        Vector3 _endPoint = GameManager.Instance._airUnitEndPoint.transform.position;
        transform.position = Vector3.MoveTowards(transform.position, _endPoint, _speed * Time.deltaTime);

        // MoveTowards lands exactly on the target, so this equality test does fire.
        if (transform.position == _endPoint)
        {
            Destroy(gameObject);
        }
    }
}
