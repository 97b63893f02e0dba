// Stand-in for Unity's UI, scene and event-system modules (not Unity): only what the game's scripts call and what
// the start needs to wire its buttons and drags.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Slider : Behaviour
    {
        public float maxValue = 1;
        float current;

        // As in Unity, the value stays between 0 and maxValue.
        public float value
        {
            get => current;
            set => current = Math.Clamp(value, 0, maxValue);
        }
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
        public readonly ButtonClickedEvent onClick = new ButtonClickedEvent();

        public class ButtonClickedEvent
        {
            readonly List<Action> listeners = new List<Action>();

            public void AddListener(Action call)
            {
                listeners.Add(call);
            }

            public void Invoke()
            {
                listeners.ForEach(EngineLoop.Run);
            }
        }
    }

    public class ScrollRect : Behaviour
    {
        public bool inertia;
        public RectTransform content;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // As in Unity, the scene is replaced at the end of the frame.
        public static void LoadScene(int sceneBuildIndex)
        {
            EngineLoop.sceneToLoad = sceneBuildIndex;
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem
    {
        public static readonly EventSystem current = new EventSystem();
        public GameObject currentSelectedGameObject;
    }

    // What the scene's event trigger calls when a drag on its object begins and ends.
    public class EventTrigger : Behaviour
    {
        public Action beginDrag, endDrag;
    }
}
