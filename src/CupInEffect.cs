/*
 * Pops an object in by scaling it from 0 up past 1.1 and back to 1, in two accelerating tween
 * stages. SetIn starts the tween and shows DisapperaEffect at the object's position at the same
 * moment.
 */
using UnityEngine;

public class CupInEffect : MonoBehaviour
{
    public GameObject DisapperaEffect;
    Vector3 StartSize = Vector3.zero;
    Vector3 TargetSize = Vector3.one;
    bool IsIn;
    int status;
    float Timer;

    void Start()
    {
        IsIn = false;
        Timer = 0f;
        StartSize = Vector3.zero;
        TargetSize = Vector3.one*1.1f;
    }

    // Update is called once per frame
    void Update()
    {
        if (IsIn)
        {
            // Adding a tenth of Timer each frame speeds the tween up more gently than ButtonOut's
            // fifth.
            Timer += Time.deltaTime + Timer / 10f;
            transform.localScale = Vector3.Lerp(StartSize, TargetSize, Timer);
            if (Timer >= 1.0f)
            {
                if(status==0)
                {
                    StartSize = TargetSize;
                    TargetSize = Vector3.one;
                    Timer = 0f;
                    status++;
                }
                else
                {
                    enabled = false;
                }
                
            }
        }
    }

    public void SetIn()
    {
        IsIn = true;
        DisapperaEffect.transform.position = transform.position;
        DisapperaEffect.SetActive(true);
    }
}
