/*
 * Runs the main menu's exit sequence. A play click shrinks the buttons, plays the title's out
 * animation, and fires the ball's jump after 0.45 seconds. BallAnimControl.AnimEnd then starts
 * CupInAnim, which pops in three cups 0.25 seconds apart. 0.35 seconds after the third cup,
 * AnimOver sets IsChange, which the waiting ChangeToPlay coroutine polls before loading scene 2.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainControl : MonoBehaviour
{
    public ButtonOut[] ButtonOut_Arr;
    public CupInEffect[] CupIn_Arr;

    private BallAnimControl BallAnim_Control;

    private int CupIndex;

    TitleAnimControl TitleAnim_Control;
    public bool IsChange;
    // Start is called before the first frame update
    void Start()
    {
        IsChange = false;
        TitleAnim_Control = FindObjectOfType<TitleAnimControl>();
        BallAnim_Control = FindObjectOfType<BallAnimControl>();
        CupIndex = 0;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public IEnumerator AnimOver(float WaitTime)
    {
        yield return new WaitForSeconds(WaitTime);
        IsChange = true;
        
    }

    public void PlayButtonClick()
    {
        StartCoroutine(ChangeToPlay());
        StartCoroutine(BallAnim(0.45f));
        for(int i=0;i< ButtonOut_Arr.Length;i++)
        {
            ButtonOut_Arr[i].SetOut();
        }
        TitleAnim_Control.OutAnim();
    }

    private IEnumerator BallAnim(float WaitTime)
    {
        yield return new WaitForSeconds(WaitTime);
        BallAnim_Control.PlayAnim();
    }

    public IEnumerator CupInAnim(float WaitTime)
    {
        yield return new WaitForSeconds(WaitTime);
        CupIn_Arr[CupIndex].SetIn();
        CupIndex++;
        // CupIndex counts up from 0 and is not reset here, so CupIn_Arr needs at least three
        // entries.
        if(CupIndex<3)
        {
            StartCoroutine(CupInAnim(0.25f));
        }
        else
        {                 
            StartCoroutine(AnimOver(0.35f));
            
        }    
    }

    private IEnumerator ChangeToPlay()
    {
        yield return new WaitUntil(() =>
        {
            return IsChange;
        });
        SceneManager.LoadScene(2);
    }
}
