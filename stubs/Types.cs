// Stand-in for Unity's value types, its UI, sound and 2D physics components, and the phone's
// device calls. Sounds and vibrations are logged; nothing is drawn or heard.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public record struct Vector2(float x, float y);

    public record struct Vector3(float x, float y, float z);

    public record struct Color(float r, float g, float b, float a)
    {
        public static Color black => new Color(0, 0, 0, 1);
        public static implicit operator Color(Color32 c) => new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
    }

    public record struct Color32(byte r, byte g, byte b, byte a);

    /// <summary>A blank texture: only its name.</summary>
    public class Texture : Object
    {
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);
    }

    public static class Mathf
    {
        public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0, 1);
    }

    public class ConstantForce2D : Component
    {
        public Vector2 force, relativeForce;
    }

    public class AudioSource : Component
    {
        public void Play() => Debug.Log("Sound " + name + ": play");
        public void Stop() => Debug.Log("Sound " + name + ": stop");
    }

    public static class AudioListener
    {
        public static bool pause;
    }

    public static class Handheld
    {
        public static void Vibrate() => Debug.Log("Vibrate");
    }

    public static class SystemInfo
    {
        /// <summary>
        /// Gives the memory the .NET runtime may use, in megabytes, rather than the device's RAM
        /// that Unity reports.
        /// </summary>
        public static int systemMemorySize => (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes >> 20);
    }

    public static class QualitySettings
    {
        /// <summary>No renderer here, so the level changes nothing.</summary>
        public static void SetQualityLevel(int index)
        {
        }
    }

    /// <summary>A phone with no other app installed: every list it returns is empty.</summary>
    public class AndroidJavaObject
    {
        /// <summary>
        /// Method names and arguments are ignored. An int result is 0, and any other type gets a
        /// new empty AndroidJavaObject, which fails the cast for unrelated types; Unity calls into
        /// Java on the device.
        /// </summary>
        public T Call<T>(string methodName, params object[] args) => typeof(T) == typeof(int) ? default : (T)(object)new AndroidJavaObject();
        public T Get<T>(string fieldName) => default;
        public T GetStatic<T>(string fieldName) => (T)(object)new AndroidJavaObject();
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className)
        {
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
        public Color color;
    }

    public class RawImage : Component
    {
        public Texture texture;
        public RectTransform rectTransform => (RectTransform)transform;
    }

    public class Button : Component
    {
        public bool interactable = true;
    }

    public class Scrollbar : Component
    {
        public float value;
    }

    public class ScrollRect : Component
    {
        public Scrollbar horizontalScrollbar;
    }
}
