/*
 * Fades a full-screen image: FadeIn raises its alpha and FadeOut lowers it. Each call also sets a
 * flag, so Update repeats the step every frame until alpha reaches 1 or 0, and calling one
 * direction cancels the other.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class ScreenFaderSB : MonoBehaviour 
{

    private bool IsFadeIn;
    private bool IsFadeOut;
    public Image FaderImage;
    public static ScreenFaderSB SF_Instance;
    float speed = 1;
    void Start()
    {
        SF_Instance = this;
    } 

    void Update()
    {
        if (IsFadeIn)
        {
            FadeIn();
        }
        if (IsFadeOut)
        {
            FadeOut();
        }
    }

    public void FadeIn ()
    {
        IsFadeIn = true;
        IsFadeOut = false;
        // Each step adds 0.01 plus one per second of frame time; at 60 fps that is about 0.027, so
        // a fade lasts roughly 38 frames.
        FaderImage.color = new Color(FaderImage.color.r, FaderImage.color.g, FaderImage.color.b, FaderImage.color.a + 0.01f + speed * Time.deltaTime);
        if (FaderImage.color.a >= 1)
        {
            IsFadeIn = false;
        }

    }

    public void FadeOut()
    {
        IsFadeOut = true;
        IsFadeIn = false;
        FaderImage.color = new Color(FaderImage.color.r, FaderImage.color.g, FaderImage.color.b, FaderImage.color.a - 0.01f - speed * Time.deltaTime);
        if (FaderImage.color.a <= 0)
        {
            IsFadeOut = false;
        }
    }



}
