/*
 * Plays the splash screen. The logo alternates between its first two sprites every 0.3 seconds
 * while a black mask fades out over one second and holds. The mask then fades back in before
 * main-menu scene 1 loads and BGM starts.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LogoControl : MonoBehaviour
{
    public Image MaskImage;
    public Image LogoImage;
    public Sprite[] LogoAnimImage;
    public int AnimIndex;
    public float MaskTimer;
    public float AnimTimer;
    public float Timer;
    private bool IsFadeOut;
    public AudioSource BGM;

    // Start is called before the first frame update
    void Start()
    {
        IsFadeOut = false;
    }

    // Update is called once per frame
    void Update()
    {
        AnimTimer += Time.deltaTime;
        MaskTimer += Time.deltaTime;
        if(AnimTimer>0.3f)
        {
            AnimTimer = 0f;
            AnimIndex++;
            if(AnimIndex> 1)
            {
                AnimIndex = 0;
            }
            LogoImage.sprite = LogoAnimImage[AnimIndex];
        }

        if (!IsFadeOut)
        {
            MaskImage.color = Color.Lerp(Color.black, Color.clear, MaskTimer);
        }
        else
        {
            MaskImage.color = Color.Lerp(Color.clear, Color.black, MaskTimer);
        }
        

        if (MaskTimer >= 1f)
        {
            Timer += Time.deltaTime;
            // Timer only counts once a fade has finished and is never reset. So the hold lasts
            // about 3.5 seconds, and the second time MaskTimer reaches 1 the load happens at once,
            // about 5.5 seconds in all.
            if (Timer >= 3.5f)
            {
                if(!IsFadeOut)
                {
                    IsFadeOut = true;
                    MaskTimer = 0f;
                }
                else
                {
                    ChangeToMain();
                    BGM.Play();
                    enabled = false;
                }              
            }           
        }
    }

    public void ChangeToMain()
    {
        SceneManager.LoadScene(1);
    }
}
