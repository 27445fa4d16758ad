/*
 * Feeds a troop's detection trigger into its TroopAI, with this object's own tag picking the side:
 * Team01Detectio targets Team02 colliders and Team02Detectio targets Team01 colliders.
 */
using UnityEngine;

public class EnemyDetections : MonoBehaviour
{

    [SerializeField]
    private TroopAI _troopAI;

    private void OnTriggerEnter2D(Collider2D collision)
    {

    }
    private void OnTriggerStay2D(Collider2D collision)
    {
        if (gameObject.tag == "Team01Detectio")
        {
            if (collision.tag == "Team02")
            {
                _troopAI._enemy = collision.gameObject.transform;
            }
        }
        else if (gameObject.tag == "Team02Detectio")
        {
            if (collision.tag == "Team01")
            {
                _troopAI._enemy = collision.gameObject.transform;
            }
        }
    }
    /// <summary>
    /// Any opposing collider that leaves clears the target, even if others are still inside; the
    /// next stay event sets one again.
    /// </summary>
    private void OnTriggerExit2D(Collider2D collision)
    {
        if (gameObject.tag == "Team01Detectio")
        {
            if (collision.tag == "Team02")
            {
                _troopAI._enemy = null;
            }
        }
        else if (gameObject.tag == "Team02Detectio")
        {
            if (collision.tag == "Team01")
            {
                _troopAI._enemy = null;
            }
        }
    }
}
