/// <summary>
/// Static state that every script shares: game state, level number, player health from 100, and
/// level flags.
/// </summary>
public static class GlobalGameHandler
{
    public enum GameState { GameStart }

    public static GameState gameState;
    public static int LevelNo;
    public static float damage_player = 100f;
    public static bool LevelSuccessFlag, LevelOverFlag, LevelPauseFlag;
}
