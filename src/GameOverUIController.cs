using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// Game over screen; shows the best score.
/// </summary>
public class GameOverUIController : MonoBehaviour
{
    //unity components
    [SerializeField] Text m_BestScore;

    public void InitValues()
    {
        ArrayList scores = GameData.GetInstance().scores;
        // Scores are kept best first, so the best is the first one.
        m_BestScore.text = (scores.Count > 0 ? (int)scores[0] : 0).ToString();
    }
}
