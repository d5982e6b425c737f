/*
 * Table entry per level: id, countdown limit in seconds, and tip text.
 */
using UnityEngine;

public class LevelData {
    public int id;
    public float time;
    public string tip;
}
