/// <summary>
/// A picture, binary-serialised in Images/&lt;id&gt;_.bytes. usedColorsC2S is a JSON list of
/// "index:colour" entries; correctDataChar holds the right palette index of each cell, row by row,
/// ';'-joined, with -1 for background cells.
/// </summary>
[System.Serializable]
public class TextureData
{
    public int width;
    public int height;
    public string usedColorsC2S;
    public string correctDataChar;
}
