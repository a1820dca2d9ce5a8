// Stand-in of the engine (not the engine): the UI values, scenes by build index, the audio mixer and
// the AI namespace, written from what the scripts in src/ call.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
        public Color color = Color.white;
    }

    public class Image : Behaviour
    {
        float amount = 1f;
        public Color color = Color.white;

        public float fillAmount
        {
            get => amount;
            set => amount = Mathf.Clamp01(value);
        }
    }

    public class Button : Behaviour
    {
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public class ButtonClickedEvent
        {
            Action calls;

            public void AddListener(Action call)
            {
                calls += call;
            }

            public void Invoke()
            {
                calls?.Invoke();
            }
        }
    }

    public class Slider : Behaviour
    {
        float current;
        public float minValue;
        public float maxValue = 1f;
        public SliderEvent onValueChanged = new SliderEvent();

        // Clamped to minValue..maxValue; a change calls onValueChanged.
        public float value
        {
            get => current;
            set
            {
                float clamped = Math.Clamp(value, minValue, maxValue);
                if (clamped != current)
                {
                    current = clamped;
                    onValueChanged.Invoke(clamped);
                }
            }
        }

        public class SliderEvent
        {
            Action<float> calls;

            public void AddListener(Action<float> call)
            {
                calls += call;
            }

            internal void Invoke(float value)
            {
                calls?.Invoke(value);
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; internal set; }
    }

    // A load takes effect at the end of the frame.
    public static class SceneManager
    {
        public static Scene GetActiveScene() => new Scene { buildIndex = Host.sceneIndex };

        public static void LoadScene(int sceneBuildIndex)
        {
            // The index is stored unchecked here, whereas Unity logs an error for an index that is
            // not in the build settings.
            Host.pendingScene = sceneBuildIndex;
        }
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        readonly Dictionary<string, float> values = new Dictionary<string, float>();

        public bool SetFloat(string name, float value)
        {
            // Any name is stored and gives true in this stub, while Unity returns false when the
            // name is not an exposed parameter of the mixer.
            values[name] = value;
            return true;
        }

        public bool GetFloat(string name, out float value) => values.TryGetValue(name, out value);
    }
}

namespace UnityEngine.AI
{
    // The scripts only name this namespace.
    internal class NavMeshAgent
    {
    }
}
