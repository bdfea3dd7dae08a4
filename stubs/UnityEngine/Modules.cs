// Part of the plain stand-in for the Unity engine (see UnityEngine.cs): scenes, UI and events.
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        internal static Scene active;
        public static Scene GetActiveScene() => active;

        // Keeps what DontDestroyOnLoad kept, then lets the start build the scene.
        public static void LoadScene(string sceneName)
        {
            active.name = sceneName;
            foreach (var g in Engine.objects.Where(g => !g.kept).ToList()) g.Kill();
            Engine.buildScene?.Invoke(sceneName);
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour { public string text = ""; }
    public class Image : Behaviour { public Sprite sprite; public float fillAmount = 1; }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        event UnityAction calls;
        public void AddListener(UnityAction call) => calls += call;
        public void Invoke() => calls?.Invoke();
    }
}
