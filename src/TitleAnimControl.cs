using UnityEngine;

public class TitleAnimControl : MonoBehaviour
{
    private Animator TitleAnim;
    // Start is called before the first frame update
    void Start()
    {
        TitleAnim = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void OutAnim()
    {
        // Plays the title exit animation triggered by the play button.
        TitleAnim.SetTrigger("Out");
    }
}
