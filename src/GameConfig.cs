/// <summary>
/// Shared static mode, Normal until set; it survives scene rebuilds.
/// </summary>
public enum GameMode { Normal, Bonus }

public static class GameConfig {

    public static GameMode Mode;
}
