// Stand-in for Unity's UI, event, scene, networking and advertisement modules, which can't run
// here: only the members the game's scripts call. The ad service is a plain stand-in that prints
// that an ad was shown.
using System;

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
        public Color color = Color.white;
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
    }

    public interface IPointerClickHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }

    public interface IPointerEnterHandler
    {
        void OnPointerEnter(PointerEventData eventData);
    }

    public interface IPointerExitHandler
    {
        void OnPointerExit(PointerEventData eventData);
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// Destroys every object of the current scene, then has the host build the named one.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            foreach (var gameObject in Engine.Objects.ToArray())
                if (gameObject.transform.parent == null)
                    Object.Destroy(gameObject);
            Engine.Objects.Clear();
            Engine.SceneBuilder(sceneName);
        }
    }
}

namespace UnityEngine.Networking
{
    public class NetworkClient
    {
    }

    public class NetworkMessage
    {
    }
}

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static void Show()
        {
            Console.WriteLine("Advertisement shown (stand-in)");
        }
    }
}
