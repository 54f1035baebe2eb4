/*
 * Fills one row of the score list; ScoreUIController sets its rank, name and score through these
 * setters after cloning the row.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreListItem : MonoBehaviour {
    [SerializeField] Text m_Index;
    [SerializeField] Text m_NameLabel;
    [SerializeField] Text m_Score;

    public void SetIndex(int index)
    {
        m_Index.text = index.ToString();
    }
    public void SetName(string name)
    {
        m_NameLabel.text = name;
    }
    public void SetScore(int score)
    {
        m_Score.text = score.ToString();
    }
    
}
