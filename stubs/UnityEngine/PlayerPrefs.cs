// Stand-in for Unity's PlayerPrefs: the values are kept between runs in a JSON file outside the
// repository, at the path that the setting UNITY_PLAYERPREFS names (by default in the home folder).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static string File
        {
            get { return Environment.GetEnvironmentVariable("UNITY_PLAYERPREFS") ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".animalbook-playerprefs.json"); }
        }

        static Dictionary<string, int> Read()
        {
            return System.IO.File.Exists(File) ? JsonSerializer.Deserialize<Dictionary<string, int>>(System.IO.File.ReadAllText(File)) : new Dictionary<string, int>();
        }

        static void Write(Dictionary<string, int> values)
        {
            System.IO.File.WriteAllText(File, JsonSerializer.Serialize(values));
        }

        public static int GetInt(string key)
        {
            return Read().TryGetValue(key, out int value) ? value : 0;
        }

        public static void SetInt(string key, int value)
        {
            var values = Read();
            values[key] = value;
            Write(values);
        }

        public static void DeleteAll()
        {
            Write(new Dictionary<string, int>());
        }
    }
}
