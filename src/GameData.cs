using System.Collections;

/// <summary>
/// The player's gold and scores, best first. Nothing here loads or saves them.
/// </summary>
public class GameData
{
    static GameData m_Instance;
    public int gold;
    public ArrayList scores = new ArrayList();

    public static GameData GetInstance()
    {
        if (m_Instance == null)
        {
            m_Instance = new GameData();
        }
        return m_Instance;
    }
}
