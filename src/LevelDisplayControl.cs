using UnityEngine;

public class LevelDisplayControl : MonoBehaviour
{
    float Timer;
    // Start is called before the first frame update
    void Start()
    {
        // Kept disabled so Update runs only during a level-up effect.
        enabled = false;
    }

    // Update is called once per frame
    void Update()
    {
        // Each frame adds Timer/5, so the squash eases back to normal ever faster.
        Timer += Time.deltaTime + Timer / 5f;
        transform.localScale = Vector3.Lerp(new Vector3(1.15f, 1.75f, 1), Vector3.one, Timer);
        if (Timer >= 1.0f)
        {
            enabled = false;
        }
    }

    public void LevelUpEffect()
    {
        // Restarting the timer replays the effect even if one is running.
        Timer = 0;
        enabled = true;

    }
}
