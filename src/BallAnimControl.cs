/*
 * Fires the ball's Jump trigger, and from AnimEnd starts MainControl's cup pop-in chain with a
 * 0.25 second delay.
 */
using UnityEngine;

public class BallAnimControl : MonoBehaviour
{
    private Animator BallAnim;
    private MainControl Main_Control;
    void Start()
    {
        BallAnim = GetComponent<Animator>();
        Main_Control = FindObjectOfType<MainControl>();
    }

    public void PlayAnim()
    {
        BallAnim.SetTrigger("Jump");
    }

    public void AnimEnd()
    {
        Main_Control.StartCoroutine(Main_Control.CupInAnim(0.25f));
    }
}
