/*
 * Animates and dismisses the pause overlay. Show fades the background Image in to half alpha,
 * shrinks the first two children to zero scale and sets m_State to 1. Update, on unscaled time so
 * it works while Time.timeScale is 0, grows child 0 back at 0.2 s and child 1 at 0.4 s. The start
 * button resumes the game and hides the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class PausePanel : MonoBehaviour {
    /// <summary>
    /// Animation step: 0 idle, 1 waiting to grow child 0, 2 waiting to grow child 1.
    /// </summary>
    int m_State;
    float m_Elapsed;

    // Use this for initialization
    void Start() {
        bindBtnEvents();
    }
    // Update is called once per frame
    void Update() {
        if (m_State > 0)
        {
            // unscaledDeltaTime keeps counting while the game is paused; with scaled time
            // m_Elapsed would never grow.
            m_Elapsed += Time.unscaledDeltaTime;
            if (m_State == 1)
            {
                
                if (m_Elapsed >= 0.2f)
                {
                    Transform btn = transform.GetChild(0);
                    // ignoretimescale lets iTween run the 0.8 s ease-out-back tween while
                    // timeScale is 0.
                    iTween.ScaleTo(btn.gameObject, iTween.Hash("scale", Vector3.one, "time", 0.8f, "easeType", iTween.EaseType.easeOutBack, "ignoretimescale", true));
                    m_State = 2;
                }
            }
            else
            {
                if (m_Elapsed >= 0.4f)
                {
                    Transform btn = transform.GetChild(1);
                    iTween.ScaleTo(btn.gameObject, iTween.Hash("scale", Vector3.one, "time", 0.8f, "easeType", iTween.EaseType.easeOutBack, "ignoretimescale", true));
                    m_State = 0;
                }
            }
        }
    }
    private void bindBtnEvents()
    {
        Hashtable hashtable = new Hashtable();
        hashtable.Add("startBtn", "Button");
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
        }
    }
    private void OnClick(GameObject sender)
    {
        switch (sender.name)
        {
            case "startBtn":
                Debug.Log("start");
                GameEngine.instance.pause = false;
                Time.timeScale = 1;
                gameObject.SetActive(false);
                break;
            default:
                Debug.Log("undefine name:" + sender.name);
                break;
        }
    }
    public void Show()
    {
        Image image = gameObject.GetComponent<Image>();
        // The zero-duration call sets alpha to 0 at once, so the one-second fade always starts
        // from transparent.
        image.CrossFadeAlpha(0, 0, true);
        image.CrossFadeAlpha(0.5f, 1f, true);
        Transform btn = transform.GetChild(0);
        btn.localScale = new Vector3(0.0f, 0.0f, 1.0f);
        Transform btn2 = transform.GetChild(1);
        btn2.localScale = new Vector3(0.0f, 0.0f, 1.0f);
        m_Elapsed = 0;
        m_State = 1;
    }
}
