/*
 * Fades a full-screen image when the scene starts and before another scene loads. FadeIn or
 * FadeOut resets the timer, then Update adds Time.deltaTime and lerps the colour by tTime /
 * Duration; with Duration 2, at 0.5 s the colour is a quarter of the way. A fade in goes from
 * StartColor to EndColor and a fade out the reverse. Once the time is up, a fade out loads the
 * stored scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Fader : MonoBehaviour
{
    public static Fader Instance;

    public Image FadeImage;

    public Color StartColor;
    public Color EndColor;

    public float Duration;

    private bool isFading = false;
    private bool isStartTime = false;
    private bool isFadeIn = true;

    private float tTime;

    private AsyncOperation async;

    private string mSceneName;

    private void Awake()
    {
        Instance = this;
    }

    private void Start()
    {
        FadeIn();
    }

    void Update()
    {
        if (isStartTime)
        {
            tTime += Time.deltaTime;
            if (tTime < Duration)
            {
                if (isFadeIn)
                    BeginFade(tTime);//fade in
                else
                    BeginFadeOut(tTime);//fade out
            }
            else
            {
                isStartTime = false;
                if (!isFadeIn)
                    SceneManager.LoadScene(mSceneName);
            }
        }
    }



    //start the fade in
    public void FadeIn()
    {
        tTime = 0.0f;
        isStartTime = true;
        isFadeIn = true;
    }

    //start the fade off
    public void FadeOut(string SceneName)
    {
        mSceneName = SceneName;

        // Time.deltaTime is scaled, so with timeScale at 0 the timer would never reach Duration
        // and the scene would not load.
        Time.timeScale = 1.0f;

        tTime = 0.0f;
        isStartTime = true;
        isFadeIn = false;
    }

    //calculate the frame will go to black at this time
    private void BeginFade(float timer)
    {
        FadeImage.color = Color.Lerp(StartColor, EndColor, timer / Duration);
    }

    //jsut the opesite of BeginFade
    private void BeginFadeOut(float timer,string SceneName = null)
    {
        FadeImage.color = Color.Lerp(EndColor, StartColor, timer / Duration);
    } 
}
