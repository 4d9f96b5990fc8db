/// <summary>
/// Pause and resume set two flags together: GameData.IsPause, which raises its change event, and
/// the player's pause flag.
/// </summary>
public class GameController : SingletonBase<GameController>
{
    public void PauseGame()
    {
        GameData.Instance.IsPause = true;
        PlayerController.Instance.isPlayerPause = true;
    }

    public void ResumeGame()
    {
        GameData.Instance.IsPause = false;
        PlayerController.Instance.isPlayerPause = false;
    }
}
