// Stands in for Unity's UnityEngine.UI and UnityEngine.SceneManagement: only the members the game calls.
namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text;
    }

    public class Button : MonoBehaviour
    {
        public bool interactable = true;
    }

    public class Image : MonoBehaviour
    {
        public Sprite sprite;
        public float fillAmount = 1;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // destroys all but the kept objects, then builds the scene of that build index
        public static void LoadScene(int sceneBuildIndex)
        {
            Engine.Clear(true);
            Engine.scenes[sceneBuildIndex]();
        }
    }
}
