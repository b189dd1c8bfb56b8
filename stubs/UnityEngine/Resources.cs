// Stand-in for Unity's Resources, AudioClip and AudioSource. Assets are read from the Resources folder
// beside the program (src/Assets/Resources, copied there by the build): <path>.json for a panel,
// <path>.wav for a sound. There is no sound device: a play is printed with the clip's name.
using System;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly string root = Path.Combine(AppContext.BaseDirectory, "Resources");

        // Null for a missing asset, as in Unity.
        public static T Load<T>(string path) where T : Object
        {
            string file = Path.Combine(root, path);
            if (typeof(T) == typeof(GameObject) && File.Exists(file + ".json"))
            {
                return (T)(Object)new GameObject(Path.GetFileName(path), null, file + ".json");
            }
            if (typeof(T) == typeof(AudioClip) && File.Exists(file + ".wav"))
            {
                return (T)(Object)new AudioClip(Path.GetFileName(path), File.ReadAllBytes(file + ".wav"));
            }
            return null;
        }

        public static void UnloadUnusedAssets()
        {
        }
    }

    public class AudioClip : Object
    {
        public float length { get; }

        // The length is the data chunk's size over the byte rate of the WAV header.
        internal AudioClip(string name, byte[] wav)
        {
            this.name = name;
            int pos = 12;
            while (Encoding.ASCII.GetString(wav, pos, 4) != "data")
            {
                pos += 8 + BitConverter.ToInt32(wav, pos + 4);
            }
            length = BitConverter.ToInt32(wav, pos + 4) / (float)BitConverter.ToInt32(wav, 28);
        }
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1f;
        public bool loop;
        public bool playOnAwake = true;
        public AudioClip clip;

        public void Play()
        {
            Console.WriteLine((loop ? "music: " : "sound: ") + clip.name);
        }

        internal override void OnDestroyed()
        {
            if (loop)
            {
                Console.WriteLine("music stopped: " + clip.name);
            }
        }
    }
}
