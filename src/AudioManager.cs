/// <summary>
/// 声音管理. SoundSwitch is Player.main.SoundOpen (1 is off) under another name; music ids index
/// musics, played through SoundControl.
/// </summary>
public class AudioManager
{
    static string[] musics = { "bg" };

    public static bool SoundSwitch
    {
        get { return Player.main.SoundOpen != 1; }
        set { Player.main.SoundOpen = value ? 0 : 1; }
    }

    public static void PlaySound(int id)
    {
        SoundControl.Instance.PlaySoundBG(musics[id], 1f);
    }

    public static void Stop(int id)
    {
        SoundControl.Instance.StopBG();
    }
}
