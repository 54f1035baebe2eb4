/*
 * Builds the high-score screen. Start binds the back button, which pops the scene through
 * Director, then fills the scroll content with at most ten rows read from GameData's scores list,
 * each a copy of a template row. Rows are stacked downward from y 0 in fixed 95-unit steps and the
 * content is resized so the scroll view covers them.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections;

public class ScoreUIController : MonoBehaviour
{
    //unity components
    [SerializeField] GameObject m_ScoreListContent;
    [SerializeField] GameObject m_ScoreListItem;

    // Use this for initialization
    void Start()
    {
        bindBtnEvents();
        CreateScoreList();
    }
    private void bindBtnEvents()
    {
        Hashtable hashtable = new Hashtable();
        hashtable.Add("backBtn", "Button");
        foreach (DictionaryEntry de in hashtable)
        {
            string name = de.Key as string;
            string type = de.Value as string;
            GameObject btnObj = GameObject.Find(name);
            if (type == "Button")
            {
                Button button = btnObj.GetComponent<Button>();
                button.onClick.AddListener(() =>
                {
                    OnClick(btnObj);
                });
            }
            else if (type == "Scrollbar")
            {
                Scrollbar scrollbar = btnObj.GetComponent<Scrollbar>();
                scrollbar.onValueChanged.AddListener((value) =>
                {
                    OnValueChanged(btnObj, value);
                });
            }
        }
    }
    private void OnClick(GameObject sender)
    {
        switch (sender.name)
        {
            case "backBtn":
                Director.Instance.PopScene();
                break;
            default:
                Debug.Log("undefine name:" + sender.name);
                break;
        }
    }
    private void OnValueChanged(GameObject sender, float value)
    {
        switch (sender.name)
        {
            case "scoreListbar":
                break;
            default:
                Debug.Log("undefine name:" + sender.name);
                break;
        }
    }
    private void CreateScoreList()
    {
        ArrayList scores = GameData.GetInstance().scores;
        int len = scores.Count;
        // Caps the list at ten rows; with 3 stored scores len stays 3, with 25 it becomes 10.
        len = len > 10 ? 10 : len;
        float pos_y = 0f;
        float step_y = 95.0f;
        for (int i = 0; i < len; i++)
        {
            ScoreListItem scoreItem = (Instantiate(m_ScoreListItem, Vector3.zero, Quaternion.identity) as GameObject)
                .GetComponent<ScoreListItem>();
            // SetActive(true) makes the copy visible even when the template object itself is kept
            // inactive.
            scoreItem.gameObject.SetActive(true);
            scoreItem.SetIndex(i+1);
            scoreItem.SetName("test" + i);
            // Each entry is unboxed to int, so the ArrayList must hold boxed ints; any other type
            // throws InvalidCastException.
            scoreItem.SetScore((int)scores[i]);
            // SetParent keeps the world position by default, so localPosition and localScale are
            // set afterwards to place the row inside the content.
            scoreItem.transform.SetParent(m_ScoreListContent.transform);
            RectTransform scoreItemRectTransform = scoreItem.GetComponent<RectTransform>();
            scoreItemRectTransform.localPosition = new Vector3(
                0,
                pos_y,
                0
                );
            scoreItemRectTransform.localScale = Vector3.one;
            // Row i ends up at y = -95 * i: 0, -95, -190 and so on.
            pos_y -= step_y;
        }
        float itemHeight = m_ScoreListItem.GetComponent<RectTransform>().rect.height;
        // The height comes from the template's rect, not from step_y; e.g. a 95-unit template with
        // 10 rows gives 950.
        float contentHeight = itemHeight * len;
        Vector2 sizeDelta = m_ScoreListContent.GetComponent<RectTransform>().sizeDelta;
        sizeDelta.y = contentHeight;
        m_ScoreListContent.GetComponent<RectTransform>().sizeDelta = sizeDelta;
    }
    void OnDrag(PointerEventData data)
    {
        Debug.Log("drag:" + data.position.x + "," + data.position.y);
    }
    void OnScroll(PointerEventData data)
    {
        Debug.Log("scroll:" + data.position.x + "," + data.position.y);
    }
}
