/*
 * Keeps a Text label in step with the gold count held by GameData and wires the add-gold button by
 * name. Start reads the value once and binds the button. Update polls GameData every frame and
 * rewrites the label only when the number differs from the cached copy.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class GoldPanel : MonoBehaviour {

    //unity components
    [SerializeField] Text m_GoldText;
    //internal status
    int m_CurrentGold;
    // Use this for initialization
    void Start () {
        m_CurrentGold = GameData.GetInstance().gold;
        m_GoldText.text = m_CurrentGold.ToString();
        BindBtnEvents();

    }
    void Update()
    {
        // Comparing against the cached value avoids building a new string every frame; e.g. gold
        // going from 120 to 150 rewrites the label once.
        if (m_CurrentGold != GameData.GetInstance().gold)
        {
            m_CurrentGold = GameData.GetInstance().gold;
            m_GoldText.text = m_CurrentGold.ToString();
        }
    }
    private void BindBtnEvents()
    {
        Hashtable hashtable = new Hashtable();
        hashtable.Add("addGoldBtn", "Button");
        foreach(DictionaryEntry de in hashtable)
        {
            string name = de.Key as string;
            string type = de.Value as string;
            GameObject btnObj = GameObject.Find(name);
            if(type == "Button")
            {
                Button button = btnObj.GetComponent<Button>();
                button.onClick.AddListener(() =>
                {
                    OnClick(btnObj);
                });
            }
        }
    }
    private void OnClick(GameObject sender)
    {
        switch (sender.name)
        {
            case "addGoldBtn":
                break;
            default:
                Debug.Log("undefine name:"+sender.name);
                break;
        }
    }
}
