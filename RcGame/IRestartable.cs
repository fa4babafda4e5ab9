/// <summary>
/// State saved when a level begins and brought back when it restarts after a game over.
/// </summary>
public interface IRestartable
{
    void SaveState();

    void RestoreState();
}
