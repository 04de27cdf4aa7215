// Stand-in for the Unity engine (no Unity runs here): the input devices, whose values the host sets,
// the Animator, and the immediate-mode GUI, which records what it draws so the screen can be read.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        public static Gyroscope gyro = new Gyroscope();
        /// <summary>This frame's axis values ("Mouse X", "Mouse Y"), set by the host.</summary>
        public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static float GetAxis(string axisName)
        {
            return axes.TryGetValue(axisName, out float value) ? value : 0;
        }
    }

    public class Gyroscope
    {
        public bool enabled;
        public Quaternion attitude = Quaternion.identity;
    }

    /// <summary>Plays its default state from the start of its scene; the scene sets the state's length in seconds.</summary>
    public class Animator : Behaviour
    {
        public string state = "default";
        public float length = 1;
        internal float time;

        public void Play(string stateName, int layer)
        {
            state = stateName;
            time = 0;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo { normalizedTime = time / length };
        }
    }

    public struct AnimatorStateInfo
    {
        public float normalizedTime;
    }

    public class Texture : Object
    {
    }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }
    }

    public static class GUI
    {
        /// <summary>What OnGUI drew this frame.</summary>
        public static readonly List<(Rect rect, Texture texture)> drawn = new List<(Rect, Texture)>();

        public static void DrawTexture(Rect position, Texture image)
        {
            drawn.Add((position, image));
        }
    }
}
