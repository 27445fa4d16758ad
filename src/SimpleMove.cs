/*
 * Walks the object through waypoints in order at _moveSpeed units per second and stops after the
 * last one.
 */
using UnityEngine;

public class SimpleMove : MonoBehaviour
{
    [SerializeField] private Transform[] waypoints;
    public float _moveSpeed;
    public int waypointIndex;

    void Update()
    {
        Move();
    }

    void Move()
    {
        if (waypointIndex < waypoints.Length)
        {
            // Assigning the Vector2 result to the position sets z to 0.
            this.transform.position = Vector2.MoveTowards(this.transform.position, waypoints[waypointIndex].transform.position, _moveSpeed * Time.deltaTime);
            // MoveTowards lands exactly on the waypoint once it is within one step, so this match
            // advances to the next waypoint. When waypointIndex reaches waypoints.Length, movement
            // stops for good.
            if (this.transform.position == waypoints[waypointIndex].transform.position)
            {
                waypointIndex += 1;
            }
        }
    }
}
