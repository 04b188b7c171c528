/*
 * Plays a success or failure clip through the AudioSource on the same object; PlayOneShot lets a
 * new clip overlap one still playing. Start must have run before either play method is called.
 */
using UnityEngine;

public class AudioControl : MonoBehaviour
{
    private AudioSource Audio_Source;
    public AudioClip GoodClip;
    public AudioClip BadClip;

    // Start is called before the first frame update
    void Start()
    {
        Audio_Source = GetComponent<AudioSource>();
    }

    public void GoodAudioPlay()
    {
        Audio_Source.PlayOneShot(GoodClip);
    }

    public void BadAudioPlay()
    {
        Audio_Source.PlayOneShot(BadClip);
    }
}
