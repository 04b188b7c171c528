using UnityEngine;

public class BGMControl : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Keeps the music object alive across scene loads.
        DontDestroyOnLoad(gameObject);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
