using UnityEngine;

public class Follow : MonoBehaviour
{
    // How fast the camera will catch up to the player?
    // From 0 to 1
    // 0 = not moving
    // 1 = not smooth
    public float followSharpness = 0.1f;

    // Save the target transform that we are going to follow.
    public Transform leader;

    // Save the distance between target and camera
    private Vector3 _followOffset;

    // Start is called before the first frame update
    void Start()
    {
        // Remember the distance.
        _followOffset = transform.position - leader.position;
    }

    // Update is called once per frame
    // Called after all Update() are called
    void LateUpdate()
    {
        // Calculate the position where this camera should be.
        Vector3 idealPosition = leader.position + _followOffset;

        // Keep the current height.
        idealPosition.y = transform.position.y;

        // Calculate where our camre will be this frame.
        transform.position += (idealPosition - transform.position) * followSharpness;

    }
}
