// Stands in for UnityEngine.SceneManagement and UnityEngine.Networking, which src imports but does not use.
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
