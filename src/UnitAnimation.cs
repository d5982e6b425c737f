using UnityEngine;

/// <summary>
/// Holds the unit's sprite, offset inside the unit.
/// </summary>
public class UnitAnimation : MonoBehaviour {
}
