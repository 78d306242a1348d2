// Stand-in for the engine's UI and event modules (UnityEngine.UI, UnityEngine.EventSystems) and its
// scene manager (UnityEngine.SceneManagement): plain state, nothing drawn. A click is the host calling
// the public method that the button names.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Color color = Color.white;
        public float fillAmount = 1;
        public Sprite overrideSprite;
    }

    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Slider : Behaviour
    {
        public float value;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
        public Image image { get { return GetComponent<Image>() ?? gameObject.AddComponent<Image>(); } }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData { }
    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    /// <summary>A load takes effect at the end of the frame: the caller's code after it still runs.</summary>
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) { Engine.pendingScene = sceneBuildIndex; }

        /// <summary>Progress holds at 0.9 until allowSceneActivation; the scene then loads at the end of
        /// that frame.</summary>
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            return Engine.pendingAsync = new AsyncOperation { scene = sceneBuildIndex };
        }

        public static Scene GetActiveScene() { return new Scene { name = Engine.activeScene }; }
    }
}
