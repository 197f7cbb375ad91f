/// <summary>
/// A picture's progress, saved under its id: the painted palette index of each cell, row by row,
/// ';'-joined; -2 is unpainted.
/// </summary>
[System.Serializable]
public class PaintData
{
    public string correctDataChar;
}
