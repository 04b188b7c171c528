/*
 * Shrinks an object away in two tween stages, a swell from scale 1 to 1.05 and then a collapse to
 * 0. It then moves DisapperaEffect to its position, shows it and deactivates itself. SetOut starts
 * the sequence.
 */
using UnityEngine;

public class ButtonOut : MonoBehaviour
{
    public GameObject DisapperaEffect;
    Vector3 StartSize = Vector3.one;
    Vector3 TargetSize = Vector3.zero;
    bool IsOut;
    int status;
    float Timer;
    void Start()
    {
        IsOut = false;
        Timer = 0f;
        StartSize = Vector3.one;
        TargetSize = Vector3.one*1.05f;
    }

    // Update is called once per frame
    void Update()
    {
        if(IsOut)
        {
            // Timer grows by the frame time plus a fifth of itself, so the tween speeds up. At 60
            // frames per second it passes 1 after about 15 frames, and Vector3.Lerp clamps the
            // overshoot.
            Timer += Time.deltaTime + Timer / 5f;
            transform.localScale = Vector3.Lerp(StartSize, TargetSize, Timer);
            if(Timer>=1.0f)
            {
                if(status==0)
                {
                    StartSize = TargetSize;
                    TargetSize = Vector3.zero;
                    Timer = 0f;
                    status++;
                }
                else
                {
                    enabled = false;
                    DisapperaEffect.transform.position = transform.position;
                    DisapperaEffect.SetActive(true);
                    gameObject.SetActive(false);
                }
                
            }
        }
    }

    /// <summary>
    /// Sets enabled and starts the tween over because the component may have been switched off
    /// by a previous run.
    /// </summary>
    public void SetOut()
    {
        enabled = true;
        IsOut = true;
        status = 0;
        Timer = 0f;
        StartSize = Vector3.one;
        TargetSize = Vector3.one*1.05f;
    }
}
