/// <summary>
/// Whether the player is in the menus or playing a level.
/// </summary>
public enum EGameState {
    Menu,
    Game
}
