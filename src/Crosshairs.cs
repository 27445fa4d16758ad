/*
 * Aims and releases the selected throwable: while one is selected, pressing the mouse outside any
 * UI shows the crosshair and locks the camera, the crosshair tracks the mouse inside a vertical
 * band, and releasing drops the chosen bomb or calls in a jet at the crosshair. Each frame Update
 * runs StopDropper, then UpdateRange, then the aiming steps, in that order. These steps share
 * _throwableObjectDropable: a press sets it, leaving the band clears it, and something is dropped
 * only on a release while it is still set. _tester follows the raw mouse and is what StopDropper
 * checks, one frame behind. A drop clears GameManager's selection, which hides the crosshair on
 * the next frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class Crosshairs : MonoBehaviour
{
    public GameObject _crosshairs;
    public GameObject _tester;

    public GameObject _minXOjb;
    public GameObject _maxXObj;

    /// <summary>
    /// World position of the mouse from the last UpdateCrosshair; only its x and y are used.
    /// </summary>
    Vector3 target;


    public GameObject _gasBombEffect;
    public GameObject _grenadeBombEffect;

    public GameObject _gasBomb;
    public GameObject _grenadeBomb;

    public GameObject _jetDetector;
    public GameObject _jetDetectorShooter;

    public GameObject _JetShootingPos;

    /// <summary>
    /// _minY is the top of the aiming band and _maxY its bottom: UpdateCrosshair accepts a y only
    /// when _maxY &lt; y &lt; _minY.
    /// </summary>
    public float _minY;
    public float _maxY;
    public float _minX;
    public float _maxX;

    /// <summary>
    /// Crosshair position taken at the start of the latest UpdateCrosshair, before it moves; its y
    /// is kept while the mouse is outside the band.
    /// </summary>
    public Vector2 LastPosition;


    public bool _throwableObjectDropable;
    /// <summary>
    /// Set in Awake, so if there are several instances the last one to wake is the one others
    /// reach.
    /// </summary>
    public static Crosshairs Instance;

    private void Awake()
    {
        Instance = this;
    }


    private void Update()
    {
        StopDropper();
        UpdateRange();

        if (GameManager.Instance._throwableSelected)
        {
            UpdateCrosshairsVisibility();
            UpdateCrosshair();
            DropThrowable();
        }
        else
        {
            // With nothing selected, the crosshair is hidden, dropping is blocked and dragging
            // goes back to the camera.
            _crosshairs.SetActive(false);
            _throwableObjectDropable = false;
            CameraController.Instance.canMove = true;
        }
    }


    /// <summary>
    /// Update range for can throw throwable object
    /// </summary>
    private void UpdateRange()
    {
        // The limits follow the marker objects every frame, so moving a marker moves the range.
        _minX = _minXOjb.transform.position.x;
        _maxX = _maxXObj.transform.position.x;
    }


    /// <summary>
    /// Update for crosshairs visibility
    /// can be disable if mouse hold UI
    /// player can drag camera if mouse does not hold onto crosshairs
    /// </summary>
    private void UpdateCrosshairsVisibility()
    {
        if (Input.GetMouseButtonDown(0))
        {

            // A press that starts on UI leaves the crosshair hidden and the flag unchanged.
            if (EventSystem.current.IsPointerOverGameObject())
            {
                return;
            }

            CameraController.Instance.canMove = false;
            _crosshairs.SetActive(true);
            _throwableObjectDropable = true;
        }
    }


    /// <summary>
    /// Stop applying throwable object
    /// if drag and lift out of range
    /// will disable pointer holder
    /// </summary>
    private void StopDropper()
    {
        // Reads the _tester position left by the previous frame's UpdateCrosshair, because this
        // runs first in Update. Outside the band the flag is cleared every frame, so a later
        // release drops nothing; a release there instead cancels the selection and moves _tester
        // to the fixed point (4, -2).
        if(_tester.transform.position.y > _minY)
        {
            _throwableObjectDropable = false;

            if (Input.GetMouseButtonUp(0))
            {
                GameManager.Instance._throwableSelected = false;
                GameManager.Instance._pointerRange.SetActive(false);
                _tester.transform.position = new Vector2(4, -2);
            }
        }
        else if(_tester.transform.position.y < _maxY)
        {
            _throwableObjectDropable = false;

            if (Input.GetMouseButtonUp(0))
            {
                GameManager.Instance._throwableSelected = false;
                GameManager.Instance._pointerRange.SetActive(false);
                _tester.transform.position = new Vector2(4, -2);
            }
        }
    }


    /// <summary>
    /// Drop throwable object 
    /// with if else statement to drop different object
    /// </summary>
    private void DropThrowable()
    {
        if (Input.GetMouseButtonUp(0))
        {
            // A release over UI keeps the selection, so the player can aim again.
            if (EventSystem.current.IsPointerOverGameObject())
            {
                return;
            }

            if (_throwableObjectDropable)
            {
                if(GameManager.Instance._throwableObject == ThrowableObject.GasBomb)
                {
                    StartCoroutine(ThrowGasBomb());
                }
                else if(GameManager.Instance._throwableObject == ThrowableObject.GrenadeBomb)
                {
                    StartCoroutine(ThrowGrenadeBomb());
                }
                else if(GameManager.Instance._throwableObject == ThrowableObject.JetPlane)
                {
                    GameManager.Instance.FireJetPlane(60);
                    // Looked up after FireJetPlane by the name Unity gives a clone of a prefab
                    // named TroopJet.
                    GameObject _jetPlane = GameObject.Find("TroopJet(Clone)");

                    Instantiate(_jetDetector, _crosshairs.transform.position, Quaternion.identity);
                    GameManager.Instance._throwableSelected = false;
                    GameManager.Instance._pointerRange.SetActive(false);

                    _jetPlane.GetComponent<TroopsSpawn>()._justSpawned = false;
                }
                else if(GameManager.Instance._throwableObject == ThrowableObject.ShooterJet)
                {
                    GameManager.Instance.FireShooterJetPlane(60);
                    GameObject _jetPlane = GameObject.Find("TroopJetShooter(Clone)");

                    Instantiate(_jetDetectorShooter, _crosshairs.transform.position, Quaternion.identity);
                    // The shooter jet also gets a shooting-position object at the same crosshair
                    // point.
                    Instantiate(_JetShootingPos, _crosshairs.transform.position, Quaternion.identity);

                    GameManager.Instance._throwableSelected = false;
                    GameManager.Instance._pointerRange.SetActive(false);

                    _jetPlane.GetComponent<TroopsSpawn>()._justSpawned = false;
                }
            }

        }
    }


    /// <summary>
    /// Function for grenade bomb
    /// Enumerator to allow particle slower when applying
    /// too imstant will cause bugs on particle
    /// </summary>
    /// <returns></returns>
    IEnumerator ThrowGrenadeBomb()
    {
        Debug.Log("Grenade Bomb Throwed");
        Instantiate(_grenadeBomb, _crosshairs.transform.position, Quaternion.identity);
        GameManager.Instance._throwableSelected = false;
        GameManager.Instance._pointerRange.SetActive(false);
        // The effect appears 0.35 s after the bomb. The selection is already cleared, so
        // UpdateCrosshair no longer moves the crosshair, and the effect lands where the bomb was
        // placed unless a throwable is selected again within that time.
        yield return new WaitForSeconds(0.35f);
        // Rotated -50 degrees about z, unlike the gas effect.
        Instantiate(_grenadeBombEffect, _crosshairs.transform.position, Quaternion.Euler(0, 0, -50));
    }


    /// <summary>
    /// Function for GasBomb to spawn
    /// Enumerator to allow particle slower when applying
    /// too imstant will cause bugs on particle
    /// </summary>
    /// <returns></returns>
    IEnumerator ThrowGasBomb()
    {
        GameManager.Instance._throwableSelected = false;
        GameManager.Instance._pointerRange.SetActive(false);
        Instantiate(_gasBomb, _crosshairs.transform.position, Quaternion.identity);
        Debug.Log("Gas Bomb Throwed");

        yield return new WaitForSeconds(0.35f);
        Instantiate(_gasBombEffect, _crosshairs.transform.position, Quaternion.identity);
        
    }


    /// <summary>
    /// Function to update position of crosshairs
    /// with range of pointer range UI
    /// </summary>
    public void UpdateCrosshair()
    {
        // Needs a Camera on this same GameObject.
        target = GetComponent<Camera>().ScreenToWorldPoint(Input.mousePosition);
        
       
        LastPosition = _crosshairs.transform.position;


        // Example with _minY = 3 and _maxY = -4: a mouse at y = 1 moves the crosshair there. At y
        // = 5, with _tester above 3 from the last frame, only x follows and y stays at
        // LastPosition.y. On the first frame outside the band, _tester is still inside, so neither
        // outer branch runs and the crosshair stays put that frame.
        if(target.y < _minY && target.y > _maxY)
        {
            _crosshairs.transform.position = new Vector2(target.x, target.y);
        }
        else if(_tester.transform.position.y > _minY)
        {
            _crosshairs.transform.position = new Vector2(target.x, LastPosition.y);
           
        }
        else if(_tester.transform.position.y < _maxY)
        {
            _crosshairs.transform.position = new Vector2(target.x, LastPosition.y);
         
        }
        
        // _tester follows the mouse even outside the band, so StopDropper can tell the mouse has
        // left it.
        _tester.transform.position = new Vector2(target.x, target.y);

    }


}
