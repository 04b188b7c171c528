using System.Collections.Generic;
using UnityEngine;
using LitJson;

public class SpriteSheet : MonoBehaviour
{
    public Texture2D TargetImage;
    public Sprite testSprite;
    public TextAsset SpriteSheet_Text;
    public string Sheet_Json;
    public List<SheetData> Sheet_Data = new List<SheetData>();
    public int Value1;
    public int Value2;
    public int Value3;
    public int Value4;
    // Start is called before the first frame update
    void Start()
    {
        // Expects a JSON array of frame records that LitJson maps onto SheetData by field name.
        Sheet_Json = SpriteSheet_Text.text;
        print(Sheet_Json);
        ReadSheetData();
    }

    void ReadSheetData()
    {
        Sheet_Data = JsonMapper.ToObject<List<SheetData>>(Sheet_Json);
    }

    // Update is called once per frame
    void Update()
    {
        // Rebuilds the sprite every frame from the Value fields so the rectangle can be tuned
        // live, and frees the one before; the rect must fit inside the texture.
        if (testSprite != null)
        {
            Destroy(testSprite);
        }
        testSprite = Sprite.Create(TargetImage, new Rect(Value1, Value2, Value3, Value4), new Vector2(0, 0));
        gameObject.GetComponent<SpriteRenderer>().sprite = testSprite;
    }
}

/// <summary>
/// Field names must match the JSON keys exactly for the mapping to fill them.
/// </summary>
[System.Serializable]
public class SheetData
{
    public string filename;
    public Frame frame;
    public bool rotated;
    public bool trimmed;
    public SpriteSoureceSize spriteSourceSize;
    public SourceSize sourceSize;
}

[System.Serializable]
public class SpriteSoureceSize
{
    public int x;
    public int y;
    public int w;
    public int h;
}

[System.Serializable]
public class SourceSize
{
    public int w;
    public int h;
}

[System.Serializable]
public class Frame
{
    public int x;
    public int y;
    public int w;
    public int h;
}
