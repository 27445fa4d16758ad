/*
 * Plays the click sound for the Button on the same GameObject, choosing the sound manager by the
 * build index of the active scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SoundSystem : MonoBehaviour
{
    private Button _pressButton;
    // Start is called before the first frame update
    void Start()
    {
        _pressButton = GetComponent<Button>();
        // Needs a Button component on this object; GetComponent returns null without one, and this
        // line would then throw.
        _pressButton.onClick.AddListener(PlaySound);
    }

    public void PlaySound()
    {
        Scene CurrentScene = SceneManager.GetActiveScene();
        int SceneIndex = CurrentScene.buildIndex;
        // Build index 1 uses MenuManager and build index 2 uses GameManager; in any other scene
        // the click makes no sound.
        if (SceneIndex == 1)
        {
            MenuManager.Instance.playSFX();
        }
        else if (SceneIndex == 2)
        {
            GameManager.Instance.playSFX();
        }
    }

}
