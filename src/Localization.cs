/*
 * Fills the table on the first GetString call, and after that only looks keys up.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Localized strings, read once from the key=value table in Resources/Localization.
/// </summary>
public class Localization : Singleton<Localization> {

    Dictionary<string, string> table;

    public string GetString(string key) {
        if (null == table) {
            table = new Dictionary<string, string>();
            foreach (string line in Resources.Load<TextAsset>("Localization").text.Split('\n')) {
                int split = line.IndexOf('=');
                // Skips lines without '=' or with an empty key; only the value is trimmed, which
                // also drops a trailing '\r'.
                if (split > 0) {
                    table[line.Substring(0, split)] = line.Substring(split + 1).Trim();
                }
            }
        }
        // An unknown key throws KeyNotFoundException.
        return table[key];
    }
}
