// Stand-in for Unity's UI, events and event system (UnityEngine.UI, UnityEngine.Events,
// UnityEngine.EventSystems) and its scene manager (UnityEngine.SceneManagement): only the members
// that the game's scripts and its host call. The host draws nothing: it prints texts and buttons.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
        public int fontSize;
    }

    public class Image : Component
    {
        public Sprite sprite;
    }

    public class Button : Component
    {
        public bool interactable = true;
        public Events.UnityEvent onClick = new Events.UnityEvent();
    }
}

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        readonly List<Action> listeners = new List<Action>();
        public void AddListener(Action call) { listeners.Add(call); }
        public void Invoke() { foreach (Action call in listeners) call(); }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem
    {
        public static EventSystem current = new EventSystem();
        /// <summary>The button that was clicked last; the host sets it on a click.</summary>
        public GameObject currentSelectedGameObject;
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>A load happens at the end of the frame: every object not kept by DontDestroyOnLoad
    /// is destroyed, then the host's builder for that scene makes the new one.</summary>
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) { Engine.Load(sceneName); }
        public static void LoadScene(int sceneBuildIndex) { Engine.Load(sceneBuildIndex); }
        public static AsyncOperation LoadSceneAsync(string sceneName) { return Engine.Load(sceneName); }
    }
}
