using UnityEngine;

public class CameraController : MonoBehaviour
{
    public static CameraController Instance;
    // Crosshairs turns this off while aiming a throwable.
    public bool canMove = true;

    private float _startX;
    private float _maxX;
    private Vector3 _dragOrigin;
    private Camera _camera;

    void Awake()
    {
        Instance = this;
        _camera = GetComponent<Camera>();
        _startX = transform.position.x;
        _maxX = _startX;
    }

    /// <summary>
    /// Bounds run from where the camera starts to the level's end limit.
    /// </summary>
    public void SetUpCamera()
    {
        _maxX = LevelManager.Instance._endLimit.transform.position.x;
    }

    void Update()
    {
        if (!canMove)
        {
            return;
        }

        if (Input.GetMouseButtonDown(0))
        {
            _dragOrigin = _camera.ScreenToWorldPoint(Input.mousePosition);
        }

        if (Input.GetMouseButton(0))
        {
            // Moving by the pointer's world offset keeps the dragged point under the pointer.
            Vector3 _difference = _dragOrigin - _camera.ScreenToWorldPoint(Input.mousePosition);
            float _x = Mathf.Clamp(transform.position.x + _difference.x, _startX, _maxX);
            transform.position = new Vector3(_x, transform.position.y, transform.position.z);
        }
    }
}
