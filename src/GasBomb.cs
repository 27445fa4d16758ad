/*
 * Damaging gas cloud. Starting it spends one gas bomb from the manager's stock and offers the mask
 * button. Its trigger tracks which troops of each team are inside, and Update damages them once
 * per timer cycle. Team01 troops are tracked only if masks were off when they entered.
 */
using UnityEngine;

public class GasBomb : MonoBehaviour
{
    /// <summary>
    /// Seconds until the next damage tick. After each tick it restarts at 1, so an initial 0 hits
    /// on the first frame.
    /// </summary>
    public float _timer;
    public float _damage;
    public System.Collections.Generic.List<GameObject> _troops01;
    public System.Collections.Generic.List<GameObject> _troops02;

    public void Start()
    {
        GameManager.Instance.EnableMaskButton();
        GameManager.Instance._gasCount--;
        // The decrement is saved before SetUpThrowableItems runs, because that method reloads
        // counts from PlayerPrefs.
        PlayerPrefs.SetInt("GasBomb", GameManager.Instance._gasCount);
        GameManager.Instance.SetUpThrowableItems();
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Team01")
        {
            if ( !GameManager.Instance._maskOn )
            {
                _troops01.Add(collision.gameObject);
            }
        }

        else if (collision.tag == "Team02")
        {
            _troops02.Add(collision.gameObject);
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.tag == "Team01")
        {
            _troops01.Remove(collision.gameObject);
            // Also prunes destroyed objects still left in the list.
            _troops01.RemoveAll((GameObject troop) => { return troop == null; });
        }

        else if (collision.tag == "Team02")
        {
            _troops02.Remove(collision.gameObject);
            _troops02.RemoveAll((GameObject troop) =>{ return troop == null;});
        }
    }

    void ApplyDamage()
    {
        // Destroyed troops compare equal to null in Unity, so they are pruned before iterating.
        // Objects without TroopAI are skipped.
        _troops01.RemoveAll((GameObject troop) => { return troop == null; });
        _troops02.RemoveAll((GameObject troop) => { return troop == null; });
        if (_troops01.Count != 0)
        {
            foreach (GameObject troop in _troops01)
            {
                if ( troop.GetComponent<TroopAI>() != null )
                {
                    troop.GetComponent<TroopAI>().Damage(_damage);
                }
            }
        }

        if (_troops02.Count != 0)
        {
            foreach (GameObject troop in _troops02)
            {
                if ( troop.GetComponent<TroopAI>() != null )
                {
                    troop.GetComponent<TroopAI>().Damage(_damage);
                }
            }
        }
    }

    private void Update()
    {
        if ( _timer > 0 )
        {
            _timer -= Time.deltaTime;
        }

        if (_timer <= 0)
        {
            ApplyDamage();
            _timer = 1;
        }
    }
}
