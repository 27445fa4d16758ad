/*
 * Loads the saved gem count into the text once, then shows MenuManager's total gem count every
 * frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class Gems : MonoBehaviour
{
    public int _gems;
    public Text _gemsText;

    private void Start()
    {
        _gems = PlayerPrefs.GetInt("Gems");
        _gemsText.text = _gems.ToString();
    }

    private void Update()
    {
        _gemsText.text = MenuManager.Instance._totalGems.ToString();
    }
}
