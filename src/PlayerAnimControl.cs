using UnityEngine;

public class PlayerAnimControl : MonoBehaviour
{
    public bool IsIdle;
    private Animator Anim;
    public string[] Name_Arr;
    // Start is called before the first frame update
    void Start()
    {
        Anim = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void SetAnim(string _Name)
    {
        // Named triggers mark the player idle; indexed ones mark it busy.
        IsIdle = true;
        Anim.SetTrigger(_Name);
    }

    public void SetAnim(int Index)
    {
        // Clamped so any index maps to a valid name, however high the level.
        Index = Mathf.Clamp(Index, 0, Name_Arr.Length-1);
        IsIdle = false;
        Anim.SetTrigger(Name_Arr[Index]);
    }
}
