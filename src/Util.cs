using UnityEngine;

/// <summary>
/// Links out of the game.
/// </summary>
public class Util {

    public static void JoinQQ() {
        Application.OpenURL(UConst.QQ_GROUP_URL);
    }

    public static void MoreGame() {
        Application.OpenURL(UConst.MORE_GAME_URL);
    }
}
