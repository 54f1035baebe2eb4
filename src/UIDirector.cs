/*
 * Switches between full-screen UI panels, remembering one current and one previous panel. Each
 * Show method hides the current panel, activates its own, turns the in-game score display on only
 * for the main screen, and records the change through SetCurrentUI. Back swaps current and
 * previous, so two calls in a row return to where it started.
 */
using UnityEngine;

public class UIDirector : UnitySingleton<UIDirector>
{
    //unity components
    [SerializeField] GameObject m_StartUI;
    [SerializeField] GameObject m_MainUI;
    [SerializeField] GameObject m_GameOverUI;
    [SerializeField] GameObject m_CharactorUI;
    [SerializeField] GameObject m_ShopUI;
    [SerializeField] GameObject m_GameScore;

    GameObject m_lastUI;
    GameObject m_currentUI;

    public GameObject gameOverUI
    {
        get
        {
            return m_GameOverUI;
        }
    }

    // Use this for initialization
    void Start()
    {
        // Assumes the start screen is the one active when the scene loads; nothing is deactivated
        // here.
        m_currentUI = m_StartUI;
    }
    public void ShowMain()
    {
        if (m_currentUI)
        {
            m_currentUI.SetActive(false);
        }
        m_MainUI.SetActive(true);
        m_GameScore.SetActive(true);
        SetCurrentUI(m_MainUI);
    }
    public void ShowStart()
    {
        if (m_currentUI)
        {
            m_currentUI.SetActive(false);
        }
        m_StartUI.SetActive(true);
        // Reset puts the title widgets back where StartGame moved them from.
        m_StartUI.GetComponent<StartUIController>().Reset();
        m_GameScore.SetActive(false);
        SetCurrentUI(m_StartUI);
    }
    public void ShowGameOver()
    {
        if (m_currentUI)
        {
            m_currentUI.SetActive(false);
        }
        m_GameOverUI.SetActive(true);
        m_GameOverUI.GetComponent<GameOverUIController>().InitValues();
        m_GameScore.SetActive(false);
        SetCurrentUI(m_GameOverUI);
    }
    public void ShowCharactor()
    {
        if (m_currentUI)
        {
            m_currentUI.SetActive(false);
        }
        m_CharactorUI.SetActive(true);
        m_GameScore.SetActive(false);
        SetCurrentUI(m_CharactorUI);
    }
    public void ShowShop()
    {
        if (m_currentUI)
        {
            m_currentUI.SetActive(false);
        }
        m_ShopUI.SetActive(true);
        m_GameScore.SetActive(false);
        SetCurrentUI(m_ShopUI);
    }
    public void Back()
    {
        if(m_lastUI == null)
        {
            return;
        }
        // Back does not touch m_GameScore, so the score display keeps whatever state the last Show
        // method left.
        m_currentUI.SetActive(false);
        m_lastUI.SetActive(true);
        GameObject temp = m_currentUI;
        m_currentUI = m_lastUI;
        m_lastUI = temp;
    }
    private void SetCurrentUI(GameObject currentUI)
    {
        m_lastUI = m_currentUI;
        m_currentUI = currentUI;
    }
    
}
