// Stands in for the Unity engine: the UI components and the scene loading.
namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Color color;
    }

    public class Text : Behaviour
    {
        public string text;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // The scene builders by build index, registered by the host.
        public static Action[] scenes;

        /// <summary>
        /// Loads at once, unlike Unity's next-frame load.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex)
        {
            Object.objects.RemoveAll(g => !g.transform.root.gameObject.keep);
            scenes[sceneBuildIndex]();
        }
    }
}
