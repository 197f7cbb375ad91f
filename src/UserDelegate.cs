/// <summary>
/// Player keeps one as MarkDelegate; nothing uses it yet.
/// </summary>
public class UserDelegate
{
}
