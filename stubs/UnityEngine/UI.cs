// Stand-in for the Unity engine's UI and events: Image, Text, Button, Toggle, Slider, UnityEvent.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase
    {
        internal abstract UnityEventBase CopyEvent();
    }

    public class UnityEvent : UnityEventBase
    {
        List<UnityAction> calls = new List<UnityAction>();
        public void AddListener(UnityAction call) { calls.Add(call); }
        public void RemoveListener(UnityAction call) { calls.Remove(call); }
        public void Invoke() { foreach (var c in calls.ToArray()) c(); }
        internal override UnityEventBase CopyEvent() { var e = (UnityEvent)MemberwiseClone(); e.calls = new List<UnityAction>(calls); return e; }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        List<UnityAction<T0>> calls = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) { calls.Add(call); }
        public void RemoveListener(UnityAction<T0> call) { calls.Remove(call); }
        public void Invoke(T0 arg0) { foreach (var c in calls.ToArray()) c(arg0); }
        internal override UnityEventBase CopyEvent() { var e = (UnityEvent<T0>)MemberwiseClone(); e.calls = new List<UnityAction<T0>>(calls); return e; }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        Sprite _override;
        public Sprite overrideSprite { get { return _override ?? sprite; } set { _override = value; } }
        public float fillAmount = 1;
        /// <summary>
        /// Does nothing in this stub, unlike Unity, which resizes the image to its sprite's pixel
        /// size.
        /// </summary>
        public void SetNativeSize() { }
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    /// <summary>
    /// No interactable flag exists here, unlike Unity's Selectable.
    /// </summary>
    public class Selectable : MonoBehaviour { }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class Toggle : Selectable
    {
        public class ToggleEvent : UnityEvent<bool> { }
        public ToggleEvent onValueChanged = new ToggleEvent();
        bool _isOn = true;
        public bool isOn
        {
            get { return _isOn; }
            set { if (_isOn != value) { _isOn = value; onValueChanged.Invoke(value); } }
        }
    }

    public class Slider : Selectable
    {
        public class SliderEvent : UnityEvent<float> { }
        public SliderEvent onValueChanged = new SliderEvent();
        public float minValue = 0, maxValue = 1;
        float _value;
        public float value
        {
            get { return _value; }
            set { float v = Mathf.Clamp(value, minValue, maxValue); if (v != _value) { _value = v; onValueChanged.Invoke(v); } }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    using System;

    public enum LoadSceneMode { Single, Additive }

    public static class SceneManager
    {
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        internal static readonly List<(string name, LoadSceneMode mode)> pending = new List<(string, LoadSceneMode)>();

        /// <summary>The stand-in's own call: the builder creates the scene's objects when it loads.</summary>
        public static void Register(string name, Action builder) { builders[name] = builder; }

        public static void LoadScene(string sceneName) { LoadScene(sceneName, LoadSceneMode.Single); }
        public static void LoadScene(string sceneName, LoadSceneMode mode) { pending.Add((sceneName, mode)); }

        // Loads happen between frames: a single load destroys all but the kept objects, then all
        // the new scene's objects wake together once it is built.
        internal static void LoadPending()
        {
            while (pending.Count > 0)
            {
                var (name, mode) = pending[0];
                pending.RemoveAt(0);
                if (mode == LoadSceneMode.Single)
                {
                    foreach (var go in Engine.objects.ToArray())
                        if (go.transform.parent == null && !go.keep) Engine.DestroyNow(go);
                    Application.loadedLevelName = name;
                }
                Engine.loading = true;
                // For a Single load of a name with no registered builder the scene is still
                // cleared and renamed, whereas Unity logs an error and loads nothing for a scene
                // missing from the build.
                try { if (builders.TryGetValue(name, out var build)) build(); }
                finally { Engine.loading = false; }
                foreach (var go in Engine.objects.ToArray()) Engine.SyncTree(go);
            }
        }
    }
}
