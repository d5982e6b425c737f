/// <summary>
/// State of the UI background's animation.
/// </summary>
public enum EUIAnimationState {
    Down,
    Move
}
