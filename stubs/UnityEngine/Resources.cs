// Stand-in for Unity's Resources: reads the Resources folder copied beside the program. A .txt or
// .json file gives a TextAsset, any other file a Sprite or AudioClip by name (nothing is decoded),
// and a layout UI/<name>.txt a GameObject: one line an object, its path under the layout's root,
// then its components (UnityEngine.UI or UnityEngine classes) and '!' for one that starts inactive.
using System;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            string dir = Path.GetDirectoryName(file);
            string name = Path.GetFileName(file);
            file = Directory.Exists(dir) ? Directory.GetFiles(dir, name + ".*").FirstOrDefault() : null;
            if (file == null)
            {
                return null;
            }
            if (typeof(T) == typeof(GameObject))
            {
                return ReadLayout(name, File.ReadAllLines(file)) as T;
            }
            Object asset = (Object)Activator.CreateInstance(typeof(T));
            asset.name = name;
            if (asset is TextAsset text)
            {
                text.text = File.ReadAllText(file);
            }
            return (T)asset;
        }

        private static GameObject ReadLayout(string name, string[] lines)
        {
            GameObject root = new GameObject(name, false);
            foreach (string line in lines.Where(l => l.Trim().Length > 0))
            {
                string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                int slash = words[0].LastIndexOf('/');
                Transform parent = slash < 0 ? root.transform : root.transform.Find(words[0].Substring(0, slash));
                GameObject go = new GameObject(words[0].Substring(slash + 1), false);
                go.transform.Attach(parent);
                foreach (string word in words.Skip(1))
                {
                    if (word == "!")
                    {
                        go.active = false;
                    }
                    else
                    {
                        go.AddComponent(typeof(Object).Assembly.GetType("UnityEngine.UI." + word) ?? typeof(Object).Assembly.GetType("UnityEngine." + word, true));
                    }
                }
            }
            return root;
        }
    }
}
