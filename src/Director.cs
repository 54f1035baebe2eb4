using System.Collections.Generic;
using UnityEngine.SceneManagement;

/// <summary>
/// Keeps a stack of scene names; PopScene loads the one on top.
/// </summary>
public class Director
{
    public static Director Instance = new Director();
    Stack<string> m_Scenes = new Stack<string>();

    // The scene is the one already running, so it is recorded, not loaded.
    public void RunWithScene(string name)
    {
        m_Scenes.Clear();
        m_Scenes.Push(name);
    }
    public void PopScene()
    {
        SceneManager.LoadScene(m_Scenes.Pop());
    }
}
