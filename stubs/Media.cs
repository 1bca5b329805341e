// Stand-in for Unity's sound, light, sprite, text, animation and UI types (the engine can't be had
// here): there is no sound device nor renderer, so sounds are reported as lines of output and the rest
// keeps the values that the host shows.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        float playsUntil;

        public bool isPlaying => clip != null && Time.realtimeSinceStartup < playsUntil;

        public void Play()
        {
            playsUntil = Time.realtimeSinceStartup + clip.length;
            Engine.Say("play: " + clip.name);
        }

        public void PlayOneShot(AudioClip sound) => Engine.Say("sound: " + sound.name);
    }

    public class AnimationClip : Object
    {
        public float length;
    }

    // No renderer: nothing is animated.
    public class Animation : Behaviour
    {
        public void CrossFade(string animation)
        {
        }

        public void Stop()
        {
        }
    }

    public class Light : Behaviour
    {
        public Color color = Color.white;
    }

    public class SpriteRenderer : Component
    {
        public Color color = Color.white;
    }

    public class TextMesh : Component
    {
        public string text;
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) => listeners.Add(call);
        public void RemoveAllListeners() => listeners.Clear();

        // A click: runs the listeners.
        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToArray())
            {
                call();
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
        public Color color = Color.white;
    }

    public class Button : Behaviour
    {
        public UnityEvent onClick = new UnityEvent();
    }
}
