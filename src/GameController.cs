using UnityEngine;

/// <summary>
/// Runs the game once the start screen has left.
/// </summary>
public class GameController : MonoBehaviour
{
    public void GameStart()
    {
        UnitySingleton<UIDirector>.Instance.ShowMain();
    }
}
