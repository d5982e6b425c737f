// Stand-in for the Unity engine: Resources; the start registers the assets, text assets are read from the Resources folder.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine {
    public static class Resources {
        internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        /// <summary>
        /// Makes an asset loadable by path; a registered object is an asset, not a part of the scene.
        /// </summary>
        public static void Register(string path, Object asset) {
            asset.name = Path.GetFileName(path);
            assets[path] = asset;
            Engine.roots.Remove(asset as GameObject);
        }

        public static Object Load(string path) {
            Object asset;
            assets.TryGetValue(path, out asset);
            return asset;
        }

        public static T Load<T>(string path) where T : Object {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
            if (typeof(T) == typeof(TextAsset) && File.Exists(file)) {
                return new TextAsset { text = File.ReadAllText(file) } as T;
            }
            return Load(path) as T;
        }
    }
}
