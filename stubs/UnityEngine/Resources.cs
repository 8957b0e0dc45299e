// Stand-in for the Unity engine (UnityEngine.Resources): text assets from the Resources folder shipped beside the
// program, other assets from what the host registered (Host.Register); null otherwise, as in Unity.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T)) as T;
        }

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        private static Object Load(string path, Type type)
        {
            if (Host.Assets.TryGetValue(path, out Object asset) && type.IsInstanceOfType(asset))
            {
                return asset;
            }
            if (type.IsAssignableFrom(typeof(TextAsset)))
            {
                string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path) ?? "");
                string name = Path.GetFileName(path);
                if (Directory.Exists(dir))
                {
                    foreach (string file in Directory.GetFiles(dir, name + ".*"))
                    {
                        if (Path.GetFileNameWithoutExtension(file) == name)
                        {
                            return new TextAsset(File.ReadAllText(file)) { name = name };
                        }
                    }
                }
            }
            return null;
        }
    }
}
