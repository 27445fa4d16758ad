/*
 * Removes its own GameObject when BtnClicked is called.
 */
using UnityEngine;

public class SelectedTroopButton : MonoBehaviour
{
    public void BtnClicked()
    {
        Destroy(gameObject);
    }
}
