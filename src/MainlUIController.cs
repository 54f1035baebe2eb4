/*
 * Runs the in-game HUD: on Start it fetches its AudioSource and binds the pause button by name.
 * Clicking pause plays the shared click sound through the UISound singleton, sets GameEngine's
 * pause flag, stops game time and opens the pause panel, whose own animation uses unscaled time.
 * The Toggle branch of the binding routine handles any entry registered as Toggle; none is
 * registered here.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class MainlUIController : MonoBehaviour
{
    //unity components
    [SerializeField] AudioClip m_BtnClickAudio;
    [SerializeField] GameObject m_PausePanel;
    //internal components
    AudioSource m_AudioSource;
    void Awake()
    {

    }
    // Use this for initialization
    void Start()
    {
        m_AudioSource = GetComponent<AudioSource>();
        InitValues();
        bindBtnEvents();
    }
    private void bindBtnEvents()
    {
        Hashtable hashtable = new Hashtable();
        hashtable.Add("pauseBtn", "Button");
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
            else if (type == "Toggle")
            {
                Toggle toggle = btnObj.GetComponent<Toggle>();
                toggle.onValueChanged.AddListener((isOn) =>
                {
                    OnValueChanged(btnObj, isOn);
                });
            }
        }
    }
    private void OnClick(GameObject sender)
    {
        UnitySingleton<UISound>.Instance.PlayButtonClick();
        switch (sender.name)
        {
            case "pauseBtn":
                Debug.Log("pause:"+GameEngine.instance.pause);
                GameEngine.instance.pause = true;
                // Time.timeScale 0 freezes scaled time; PausePanel sets it back to 1 when its
                // start button is clicked.
                Time.timeScale = 0;
                // SetActive comes first because PausePanel.Update, which drives the button pop-in
                // started by Show, only runs while the object is active.
                m_PausePanel.SetActive(true);
                m_PausePanel.GetComponent<PausePanel>().Show();
                break;
            default:
                Debug.Log("undefine name:" + sender.name);
                break;
        }
    }
    private void OnValueChanged(GameObject sender, bool isOn)
    {
        switch (sender.name)
        {
            case "soundSwitch":
                break;
            default:
                Debug.Log("undefine name:" + sender.name);
                break;
        }
    }
    private void InitValues()
    {
    }
}
