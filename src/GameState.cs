/// <summary>
/// The phases of one brick-game round, as GameBreakManager.SwitchTo moves through them.
/// </summary>
public enum GameState
{
    NotStarted,
    Playing,
    Completed,
    Failed
}
