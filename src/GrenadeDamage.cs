/*
 * Grenade blast. On start it spends one grenade from the manager's stock. After _timer seconds it
 * hides its sprite, damages once every Team02 object that entered its trigger, and destroys
 * itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GrenadeDamage : MonoBehaviour
{
    public List<GameObject> _troops02;
    public float _damage;
    public float _timer;
    SpriteRenderer _grenadeSprite;

    void Start()
    {
        _grenadeSprite = GetComponent<SpriteRenderer>();
        GameManager.Instance._grenadeCount--;
        PlayerPrefs.SetInt("GrenadeBomb", GameManager.Instance._grenadeCount);
        GameManager.Instance.SetUpThrowableItems();
        StartCoroutine(Hide());
        StartCoroutine(StartDamage());
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Team02")
        {
            // Nothing is removed on exit, so objects that left before the blast are still hit if
            // they still exist.
            _troops02.Add(collision.gameObject);
        }
    }

    IEnumerator Hide()
    {
        yield return new WaitForSeconds(_timer);
        _grenadeSprite.enabled = false;
    }

    IEnumerator StartDamage()
    {
        // Waits the same _timer as Hide, so the sprite disappears around the time damage lands.
        yield return new WaitForSeconds(_timer);
        ApplyDamage();
        Destroy(this.gameObject);
    }

    void ApplyDamage()
    {
        _troops02.RemoveAll((GameObject troop) => { return troop == null; });
        foreach (GameObject troop in _troops02)
        {
            // TroopAI is tried first; only objects without it are checked for DefenceBuildings.
            if (troop.GetComponent<TroopAI>() != null)
            {
                troop.GetComponent<TroopAI>().Damage(_damage);
            }

            else if (troop.GetComponent<DefenceBuildings>() != null)
            {
                troop.GetComponent<DefenceBuildings>().Damage(_damage);
            }
        }
    }
}
