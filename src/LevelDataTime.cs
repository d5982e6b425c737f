using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Data asset that records the winning time of each level.
/// </summary>
public class LevelDataTime : ScriptableObject {

    public Dictionary<int, float> scores = new Dictionary<int, float>();

    public void AddScore(int levelId, float time) {
        scores[levelId] = time;
    }
}
