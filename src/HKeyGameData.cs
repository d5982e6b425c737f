/// <summary>
/// A promoted game.
/// </summary>
public class HKeyGameData {
    public string name;
}
