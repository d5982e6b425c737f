using UnityEngine;

/// <summary>
/// The UI background's animation state.
/// </summary>
public class UIAnimation : MonoBehaviour {

    public EUIAnimationState animationState;
}
