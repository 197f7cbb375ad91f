// Stand-in for the Unity engine: Player.cs and Launch.cs import these namespaces and call nothing
// in them, so each holds one empty class.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
    }
}

namespace UnityEngine.Networking
{
    public class UnityWebRequest
    {
    }
}
