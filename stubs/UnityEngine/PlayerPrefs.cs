// Stand-in for the Unity engine: PlayerPrefs, kept in a key=value file beside the program so that they last.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {
    public static class PlayerPrefs {
        static readonly string file = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");

        static Dictionary<string, int> Read() {
            return File.Exists(file) ? File.ReadAllLines(file).Select(line => line.Split('=')).ToDictionary(pair => pair[0], pair => int.Parse(pair[1])) : new Dictionary<string, int>();
        }

        public static int GetInt(string key, int defaultValue) {
            int value;
            return Read().TryGetValue(key, out value) ? value : defaultValue;
        }

        /// <summary>
        /// Unity keeps changes in memory until Save or quit; this stub rewrites the file on every
        /// call.
        /// </summary>
        public static void SetInt(string key, int value) {
            Dictionary<string, int> prefs = Read();
            prefs[key] = value;
            File.WriteAllLines(file, prefs.Select(pair => pair.Key + "=" + pair.Value));
        }

        public static void DeleteAll() {
            File.Delete(file);
        }
    }
}
