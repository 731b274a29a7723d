// Stand-in for the Unity engine, which is not part of this project: the values, assets, components
// and attributes that the scripts use. Nothing is rendered or played: components keep what they
// were told, for the host to show.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;
        public static readonly Vector3 one = new Vector3 { x = 1f, y = 1f, z = 1f };
    }

    public static class Mathf
    {
        public static float Clamp(float value, float min, float max)
        {
            // Math.Clamp throws an ArgumentException when min is greater than max; Unity's
            // Mathf.Clamp never throws and returns a value even then. The same holds for the int
            // overload.
            return Math.Clamp(value, min, max);
        }

        public static int Clamp(int value, int min, int max)
        {
            return Math.Clamp(value, min, max);
        }
    }

    public static class Random
    {
        static readonly System.Random source = new System.Random();

        /// <summary>From min up to, not including, max.</summary>
        public static int Range(int min, int max)
        {
            return source.Next(min, max);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class QualitySettings
    {
        /// <summary>
        /// A fixed list of six names here, while Unity reads the quality levels from the project's
        /// settings.
        /// </summary>
        public static readonly string[] names = { "Very Low", "Low", "Medium", "High", "Very High", "Ultra" };
        internal static int level;

        public static void SetQualityLevel(int index, bool applyExpensiveChanges)
        {
            // applyExpensiveChanges is ignored and the index is only stored; Unity uses that flag
            // to decide whether expensive changes such as anti-aliasing are applied.
            level = index;
        }
    }

    public class AudioClip : Object
    {
    }

    public class Sprite : Object
    {
    }

    public class AnimationClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1f;
        public AudioClip clip;
        bool playing;

        public void Play()
        {
            playing = true;
        }

        internal override string Show()
        {
            return "audio" + (clip ? " " + clip.name : "") + " volume " + EngineHost.Number(volume) + (playing ? " played" : "");
        }
    }

    /// <summary>The legacy animation component: plays the clips it holds by name.</summary>
    public class Animation : Behaviour
    {
        readonly List<string> clips = new List<string>();
        string playing;

        public void AddClip(AnimationClip clip, string newName)
        {
            // Only the name is kept and the clip argument is ignored; Unity stores the clip itself
            // under that name.
            clips.Add(newName);
        }

        public bool Play(string animation)
        {
            if (!clips.Contains(animation))
                return false;
            playing = animation;
            return true;
        }

        internal override string Show()
        {
            return "animation " + playing;
        }
    }

    public class Rigidbody : Component
    {
        public float drag;

        internal override string Show()
        {
            return "drag " + EngineHost.Number(drag);
        }
    }

    public class Collider : Behaviour
    {
        internal override string Show()
        {
            return "collider " + (enabled ? "on" : "off");
        }
    }

    public class BoxCollider : Collider
    {
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public RequireComponent(Type requiredComponent)
        {
        }
    }

    public sealed class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName)
        {
        }
    }

    public sealed class ExecuteInEditMode : Attribute
    {
    }
}
