/*
 * Drifts each circle in CircGroup upward at its own random per-frame speed. When one rises past y
 * 6.7, it is moved back to y -6.7 at a new x with a fresh speed and a random colour from ColorArr.
 * The object survives scene loads.
 */
using UnityEngine;

public class CircularGroupControl : MonoBehaviour
{
    public GameObject[] CircGroup;
    public float[] SpeedArr;
    public Color[] ColorArr;
    // Start is called before the first frame update
    void Start()
    {
        DontDestroyOnLoad(gameObject);
        SpeedArr = new float[CircGroup.Length];
        for (int i=0;i< SpeedArr.Length;i++)
        {
            SpeedArr[i] = Random.RandomRange(0.001f, 0.005f);
            ChangeColor(CircGroup[i]);
        }
    }

    // Update is called once per frame
    void Update()
    {
        for(int i=0;i<CircGroup.Length;i++)
        {
            CircGroup[i].transform.position += Vector3.up *(SpeedArr[i]);
            if(CircGroup[i].transform.position.y>6.7f)
            {
                // This uses the int overload of Random.Range, so x is a whole number from -3 to 2.
                CircGroup[i].transform.position = new Vector3(Random.Range(-3,3),-6.7f,1);
                SpeedArr[i] = Random.RandomRange(0.001f, 0.005f);
                ChangeColor(CircGroup[i]);
            }
        }
    }

    void ChangeColor(GameObject Circle)
    {
        Circle.GetComponent<MeshRenderer>().material.color = ColorArr[Random.Range(0, ColorArr.Length)];
    }
}
