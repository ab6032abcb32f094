// Stand-in for Unity's UI and SceneManagement modules and TextMeshPro, with only what src/ calls.
using System;

namespace UnityEngine.UI
{
    /// <summary>
    /// Keeps value within 0..maxValue, also when maxValue changes, as Unity's slider does.
    /// </summary>
    public class Slider : Component
    {
        float max = 1, current;

        public float maxValue
        {
            get => max;
            set
            {
                max = value;
                this.value = current;
            }
        }

        public float value
        {
            get => current;
            set => current = Math.Max(0, Math.Min(max, value));
        }
    }
}

namespace TMPro
{
    public class TMP_Text : UnityEngine.Component
    {
        public string text;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
        public string name;
    }

    /// <summary>
    /// Scenes are the builders that the host registers with Engine.Start, in build order; a load
    /// happens at the end of the frame.
    /// </summary>
    public static class SceneManager
    {
        public static void LoadScene(int buildIndex) => Engine.nextScene = buildIndex;
        public static void LoadScene(string name) => LoadScene(Array.FindIndex(Engine.scenes, s => s.name == name));
        public static Scene GetActiveScene() => new Scene { buildIndex = Engine.scene, name = Engine.scenes[Engine.scene].name };
    }
}
