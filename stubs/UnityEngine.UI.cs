// Stand-in for Unity's UI, events, event system, scene manager and social platforms
// (UnityEngine.UI, .Events, .EventSystems, .SceneManagement, .SocialPlatforms): plain holders.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text = "";
        public int fontSize = 14;
        public Color color = new Color(0f, 0f, 0f);
    }

    public class Image : MonoBehaviour
    {
        public Sprite sprite;
        public Color color = new Color(1f, 1f, 1f);
        float fill = 1f;

        public float fillAmount
        {
            get { return fill; }
            set { fill = Mathf.Clamp(value, 0f, 1f); }
        }
    }

    public class RawImage : MonoBehaviour
    {
        public Texture texture;
    }

    public class Slider : MonoBehaviour
    {
        float sliderValue;

        public float value
        {
            get { return sliderValue; }
            // Clamps to 0..1 always, while Unity's Slider clamps to its minValue and maxValue,
            // which this stub does not have.
            set { sliderValue = Mathf.Clamp(value, 0f, 1f); }
        }
    }

    /// <summary>
    /// Unlike Unity's Button, this one has no onClick event, and interactable is only held.
    /// </summary>
    public class Button : MonoBehaviour
    {
        public bool interactable = true;
    }

    public class GridLayoutGroup : MonoBehaviour
    {
        public int constraintCount;
        public TextAnchor childAlignment;
    }

    public class Shadow : MonoBehaviour
    {
        public Color effectColor;
        public Vector2 effectDistance;
    }

    public class Outline : Shadow
    {
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    [Serializable]
    public class UnityEvent
    {
        List<UnityAction> calls = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            calls.Add(call);
        }

        public void RemoveListener(UnityAction call)
        {
            calls.Remove(call);
        }

        public void Invoke()
        {
            foreach (UnityAction call in calls.ToArray())
                call();
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 delta;
    }

    public interface IDragHandler
    {
        void OnDrag(PointerEventData eventData);
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>Loads at the end of the frame, through the scenes that the host registers.</summary>
    public static class SceneManager
    {
        public static void LoadScene(string sceneName)
        {
            Console.WriteLine("LoadScene: " + sceneName);
            Engine.RequestScene(sceneName);
        }

        public static void LoadScene(int sceneBuildIndex)
        {
            Console.WriteLine("LoadScene: " + sceneBuildIndex);
            Engine.RequestScene(sceneBuildIndex);
        }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
    }
}
