/*
 * Drives the title screen: it binds the menu buttons and sound toggle by name and starts the game
 * on a tap outside any UI or on the tap button. StartGame slides the buttons, logo and tap button
 * one screen width left while fading them and pans the camera; when the camera tween ends,
 * OnStartGameComplete hands over to GameController. Start saves the starting positions so Reset
 * can restore them and their alpha when the screen is shown again.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections;

public class StartUIController : MonoBehaviour
{
    //unity components
    [SerializeField] GameObject[] m_Buttons;
    [SerializeField] GameObject m_Logo;
    [SerializeField] GameObject m_TapBtn;
    //internal status
    Vector3[] m_InitPosition;
    Vector3 m_LogoInitPosition;
    Vector3 m_TapBtnInitPosition;
    bool m_IsStarting;

    void Awake()
    {
        GameData.GetInstance();//for test!
        Director.Instance.RunWithScene("Start");//for test other scene
    }

    // Use this for initialization
    void Start()
    {
        GameEngine.instance.pause = false;
        InitValues();
        bindBtnEvents();
        // Fixed at four: Start's loop needs m_Buttons to hold no more than four and Reset, which
        // walks this array, needs at least four, so exactly four buttons are expected.
        m_InitPosition = new Vector3[4];
        for (int i = 0; i < m_Buttons.Length; i++)
        {
            m_InitPosition[i] = m_Buttons[i].transform.position;
        }
        m_LogoInitPosition = m_Logo.transform.position;
        m_TapBtnInitPosition = m_TapBtn.transform.position;
    }
    /// <summary>
    /// Called by UIDirector.ShowStart to put the logo and buttons back after StartGame moved and
    /// faded them.
    /// </summary>
    public void Reset()
    {
        for (int i = 0; i < m_InitPosition.Length; i++)
        {
            m_Buttons[i].transform.position = m_InitPosition[i];
            CrossFadeAlpha(m_Buttons[i], 1, 0);
        }
        m_Logo.transform.position = m_LogoInitPosition;
        m_Logo.GetComponent<Image>().CrossFadeAlpha(1, 0, true);
        m_TapBtn.transform.position = m_TapBtnInitPosition;
        m_TapBtn.GetComponent<Image>().CrossFadeAlpha(1, 0, true);
    }

    // Update is called once per frame
    void Update()
    {
        // Fire1 up fires on a mouse release or touch end; presses over UI are left to the button
        // handlers.
        if (Input.GetButtonUp("Fire1"))
        {
            if (!EventSystem.current.IsPointerOverGameObject())
            {
                StartGame();
            }
        }
    }

    private void bindBtnEvents()
    {
        Hashtable hashtable = new Hashtable();
        hashtable.Add("charactorBtn", "Button");
        hashtable.Add("heBtn", "Button");
        hashtable.Add("shareBtn", "Button");
        //other ui
        hashtable.Add("tapBtn", "Button");
        // Registered as Toggle so its changes go to OnValueChanged rather than OnClick.
        hashtable.Add("soundSwitch", "Toggle");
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
            case "charactorBtn":
                UnitySingleton<UIDirector>.Instance.ShowCharactor();
                break;
            case "heBtn":
                HEPlatform.OpenAppWithIdentifier("com.beltedor.ToTheLand");
                break;
            case "shareBtn":
                UnitySingleton<UIDirector>.Instance.ShowShop();
                break;

            case "tapBtn":
                StartGame();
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
                // The handler ignores isOn and flips GameEngine's mute flag; it stays in step with
                // the toggle because InitValues set isOn from the flag before the listener was
                // bound.
                if (GameEngine.GetInstance().mute)
                {
                    AudioListener.pause = false;
                    AudioListener.volume = 1;
                    GameEngine.GetInstance().mute = false;
                }
                else
                {
                    AudioListener.pause = true;
                    AudioListener.volume = 0;
                    GameEngine.GetInstance().mute = true;
                }
                break;
            default:
                Debug.Log("undefine name:" + sender.name);
                break;
        }
    }
    /// <summary>
    /// Makes the toggle show the stored mute state; Start calls it before the bindings, so setting
    /// isOn here does not flip the mute flag.
    /// </summary>
    private void InitValues()
    {
        GameObject soundSwitchUI = GameObject.Find("soundSwitch");
        Toggle soundSwitch = soundSwitchUI.GetComponent<Toggle>();
        // Toggle's bool conversion is Unity's check for a missing or destroyed component.
        if (soundSwitch)
        {
            soundSwitch.isOn = !GameEngine.GetInstance().mute;
        }
        Debug.Log("TT:" + GameEngine.GetInstance().mute);
    }

    void StartGame()
    {
        // A second tap or tapBtn click while the screen is still leaving does not start it again.
        if (m_IsStarting)
        {
            return;
        }
        m_IsStarting = true;
        // orthographicSize is half the view height in world units, so doubling gives the full
        // height, then scaled by 100; e.g. size 5 gives 1000 and, with aspect 0.5625, a width of
        // 562.5.
        float screenSizeY = Camera.main.orthographicSize * 2.0f * 100;
        float screenSizeX = screenSizeY * Camera.main.aspect;
        // Taking at least Screen.width makes the slide clear a wider screen; e.g. 562.5 against a
        // 1080-pixel screen gives 1080.
        screenSizeX = Mathf.Max(screenSizeX, Screen.width);
        Debug.Log(screenSizeX + "," + screenSizeY);
        for (int i = 0; i < m_Buttons.Length; i++)
        {
            // MoveBy shifts relative to the current position, which is why Reset restores saved
            // positions instead of undoing the move.
            iTween.MoveBy(m_Buttons[i], iTween.Hash("x", -screenSizeX, "time", 2.1f, "easetype", iTween.EaseType.easeInCubic));
            Debug.Log(m_Buttons[i].name);
            CrossFadeAlpha(m_Buttons[i], 0, 2.1f);
        }
        iTween.MoveBy(m_Logo, iTween.Hash("x", -screenSizeX, "time", 3f, "easetype", iTween.EaseType.easeInCubic));
        m_Logo.GetComponent<Image>().CrossFadeAlpha(0, 3.0f, true);
        iTween.MoveBy(m_TapBtn, iTween.Hash("x", -screenSizeX, "time", 3f, "easetype", iTween.EaseType.easeInCubic));
        m_TapBtn.GetComponent<Image>().CrossFadeAlpha(0, 3.0f, true);

        // At 3.5 s the camera tween is the longest, so its oncomplete runs after every slide and
        // fade is done; OnStartGameComplete is called by name on this object.
        iTween.MoveBy(Camera.main.gameObject, iTween.Hash("x", 5.5f, "time", 3.5f, "easetype", iTween.EaseType.easeInOutQuad
            ,"oncomplete", "OnStartGameComplete", "oncompletetarget", gameObject));
    }
    void CrossFadeAlpha(GameObject control, float alpha, float duration)
    {
        // The sound toggle is faded through its target and check graphics; every other control
        // must carry an Image.
        if (control.name == "soundSwitch")
        {
            Toggle toggle = control.GetComponent<Toggle>();
            toggle.targetGraphic.CrossFadeAlpha(alpha, duration, true);
            toggle.graphic.CrossFadeAlpha(alpha, duration, true);
        }
        else
        {
            control.GetComponent<Image>().CrossFadeAlpha(alpha, duration, true);
        }
    }
    void OnStartGameComplete()
    {
        // Clearing the flag lets StartGame run again after Reset brings this screen back.
        m_IsStarting = false;
        UnitySingleton <GameController>.Instance.GameStart();
    }
}
