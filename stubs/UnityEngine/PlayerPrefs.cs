// Stand-in for Unity's PlayerPrefs: the values are kept in a JSON file, so that they last from one
// run to the next as on a phone. The file is FilePath, or PLAYERPREFS_FILE from the environment, or
// playerprefs.json in the working folder.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private static string filePath;
        private static Dictionary<string, JToken> values;

        public static string FilePath
        {
            get { return filePath ?? Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "playerprefs.json"; }
            set
            {
                filePath = value;
                values = null;
            }
        }

        private static Dictionary<string, JToken> Values
        {
            get
            {
                if (values == null)
                {
                    values = File.Exists(FilePath) ? JsonConvert.DeserializeObject<Dictionary<string, JToken>>(File.ReadAllText(FilePath)) : new Dictionary<string, JToken>();
                }
                return values;
            }
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            JToken value;
            return Values.TryGetValue(key, out value) && value.Type == JTokenType.Integer ? (int)value : defaultValue;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            JToken value;
            return Values.TryGetValue(key, out value) && value.Type == JTokenType.String ? (string)value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Values[key] = value;
            Save();
        }

        public static void SetString(string key, string value)
        {
            Values[key] = value;
            Save();
        }

        public static void DeleteAll()
        {
            Values.Clear();
            Save();
        }

        public static void Save()
        {
            File.WriteAllText(FilePath, JsonConvert.SerializeObject(Values));
        }
    }
}
