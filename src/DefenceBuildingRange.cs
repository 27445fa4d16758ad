/*
 * Forwards a defence building's range trigger: a Team01 collider inside becomes its _enemy, and
 * one leaving clears it until the next stay event.
 */
using UnityEngine;

public class DefenceBuildingRange : MonoBehaviour
{
    public DefenceBuildings _defenceBuildings;

    private void OnTriggerStay2D(Collider2D collision)
    {
        if(collision.tag == "Team01")
        {
            _defenceBuildings._enemy = collision.gameObject.transform;
        }
    }


    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.tag == "Team01")
        {
            _defenceBuildings._enemy = null;
        }
    }
}
