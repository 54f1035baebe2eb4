/// <summary>
/// The game's run state: paused, and the sound muted.
/// </summary>
public class GameEngine
{
    public static GameEngine instance = new GameEngine();
    public bool pause;
    public bool mute;

    public static GameEngine GetInstance()
    {
        return instance;
    }
}
