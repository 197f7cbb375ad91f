/// <summary>
/// The save file CSData.dat: Player's picture lists, comma-joined, and the membership end in
/// Ticks.
/// </summary>
[System.Serializable]
public class CSData
{
    public string ownedImage;
    public string correctImage;
    public string unlockImage;
    public string markTime;
    public string NeedWatchAdunlockImage;
    public string NeedCommitunlockImage;
}
