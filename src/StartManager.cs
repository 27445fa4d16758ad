using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class StartManager : MonoBehaviour {
    // Start is called before the first frame update
    void Start() {



    }
    public float MaxTime = 2f;
    private float t_time;
    // Update is called once per frame
    void Update() {
        // Adds frame time until it reaches MaxTime seconds, then loads build index 1.
        if (t_time >= MaxTime) {
            SceneManager.LoadScene(1);
        } else {
            t_time += Time.deltaTime;
        }
    }
}
