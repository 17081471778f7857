// Stand-in for the parts of Unity's UI (UnityEngine.UI, UnityEngine.Events), audio mixer
// (UnityEngine.Audio) and TextMeshPro (TMPro) that the game's scripts use. Nothing is drawn or heard.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine
{
    public class CanvasRenderer
    {
        internal float alpha = 1;

        public float GetAlpha() => alpha;
    }
}

namespace UnityEngine.Events
{
    public class UnityEvent<T0>
    {
        readonly List<Action<T0>> listeners = new List<Action<T0>>();

        public void AddListener(Action<T0> call) => listeners.Add(call);

        public void Invoke(T0 arg0) => listeners.ForEach(call => call(arg0));
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text;
        public CanvasRenderer canvasRenderer { get; } = new CanvasRenderer();

        // Moves the alpha to the target over the duration, a step each frame.
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) => StartCoroutine(Fade(alpha, duration));

        IEnumerator Fade(float alpha, float duration)
        {
            float from = canvasRenderer.alpha;
            for (float elapsed = 0; elapsed < duration; elapsed += Time.deltaTime)
            {
                canvasRenderer.alpha = from + (alpha - from) * elapsed / duration;
                yield return null;
            }
            canvasRenderer.alpha = alpha;
        }
    }

    public class Slider : MonoBehaviour
    {
        float current;
        public UnityEvent<float> onValueChanged = new UnityEvent<float>();

        // A new value runs the handlers wired to onValueChanged.
        public float value
        {
            get => current;
            set
            {
                if (value == current) return;
                current = value;
                onValueChanged.Invoke(value);
            }
        }
    }
}

namespace UnityEngine.Audio
{
    // The exposed parameters, kept by name.
    public class AudioMixer : Object
    {
        readonly Dictionary<string, float> parameters = new Dictionary<string, float>();

        public bool SetFloat(string name, float value)
        {
            parameters[name] = value;
            return true;
        }

        public bool GetFloat(string name, out float value) => parameters.TryGetValue(name, out value);
    }
}

namespace TMPro
{
    public abstract class TMP_InputValidator : UnityEngine.Object
    {
        public abstract char Validate(ref string text, ref int pos, char ch);
    }
}
