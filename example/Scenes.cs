/*
 * Builds the two loadable scenes, "Start" and "Score", out of GameObjects and components, and
 * registers each builder with Host under its scene name so SceneManager.LoadScene can call it. The
 * builders run while a scene is loading, when AddComponent runs no Awake. That lets Fill set the
 * scripts' private fields first, so the scripts wake on the next Host.Frame with their references
 * in place. Make and Control create and place objects, and Fill sets fields by reflection.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Builds the scenes "Start" and "Score" in code, as Unity's scene files would lay them out, and
/// fills the scripts' serialized fields.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        // Calling Register again, as each test load does, only overwrites the two entries.
        Host.AddScene("Start", BuildStart);
        Host.AddScene("Score", BuildScore);
    }

    static void BuildStart()
    {
        Make("Main Camera").AddComponent<Camera>();
        Make("EventSystem").AddComponent<EventSystem>();
        GameObject canvas = Make("Canvas");

        GameObject startUI = Make("StartUI", canvas);
        GameObject soundSwitch = Make("soundSwitch", startUI, 300, -350);
        Toggle toggle = soundSwitch.AddComponent<Toggle>();
        toggle.targetGraphic = Make("Background", soundSwitch).AddComponent<Image>();
        toggle.graphic = Make("Checkmark", soundSwitch).AddComponent<Image>();
        GameObject logo = Make("logo", startUI, 0, 200);
        logo.AddComponent<Image>();
        // soundSwitch goes last in the m_Buttons array with the three buttons, though it carries a
        // Toggle rather than a Button.
        GameObject[] buttons = { Control("charactorBtn", startUI, -300, -350), Control("heBtn", startUI, -100, -350), Control("shareBtn", startUI, 100, -350), soundSwitch };
        Fill(startUI.AddComponent<StartUIController>(), "m_Buttons", buttons, "m_Logo", logo, "m_TapBtn", Control("tapBtn", startUI, 0, -100));

        // The other screens start inactive, so GameObject.Find does not see them, and their
        // scripts get no Awake until something activates them.
        GameObject mainUI = Make("MainUI", canvas, active: false);
        mainUI.AddComponent<AudioSource>();
        MainlUIController mainController = mainUI.AddComponent<MainlUIController>();
        Control("pauseBtn", mainUI);
        // PausePanel sits under Canvas beside MainUI, not inside it. Its children are startBtn,
        // then homeBtn, the order the pause tests index.
        GameObject pausePanel = Make("PausePanel", canvas, active: false);
        pausePanel.AddComponent<Image>();
        pausePanel.AddComponent<PausePanel>();
        Control("startBtn", pausePanel);
        Control("homeBtn", pausePanel);
        Fill(mainController, "m_PausePanel", pausePanel);

        GameObject gameOverUI = Make("GameOverUI", canvas, active: false);
        Fill(gameOverUI.AddComponent<GameOverUIController>(), "m_BestScore", Make("bestScore", gameOverUI).AddComponent<Text>());
        GameObject charactorUI = Make("CharactorUI", canvas, active: false);
        GameObject gameScore = Make("GameScore", canvas, active: false);
        GameObject shopUI = Make("ShopUI", canvas, active: false);
        shopUI.AddComponent<Animator>();
        shopUI.AddComponent<ShopUI>();
        for (int i = 1; i <= 4; i++) Control("buyGoldBtn" + i, shopUI);
        Control("backBtn", shopUI);
        GameObject goldPanel = Make("GoldPanel", shopUI);
        Fill(goldPanel.AddComponent<GoldPanel>(), "m_GoldText", Make("goldText", goldPanel).AddComponent<Text>());
        Control("addGoldBtn", goldPanel);

        Fill(Make("UIDirector").AddComponent<UIDirector>(), "m_StartUI", startUI, "m_MainUI", mainUI, "m_GameOverUI", gameOverUI,
            "m_CharactorUI", charactorUI, "m_ShopUI", shopUI, "m_GameScore", gameScore);
        GameObject uiSound = Make("UISound");
        uiSound.AddComponent<AudioSource>();
        // Each clip has its own name, so the last clip played can be told apart by name.
        Fill(uiSound.AddComponent<UISound>(), "m_BtnClickAudio", new AudioClip { name = "click" },
            "m_CharacterUnlockAudio", new AudioClip { name = "unlock" }, "m_CameraAudio", new AudioClip { name = "camera" });
        Make("AdManager").AddComponent<AdManager>();
    }

    static void BuildScore()
    {
        Make("Main Camera").AddComponent<Camera>();
        Make("EventSystem").AddComponent<EventSystem>();
        GameObject scoreUI = Make("ScoreUI", Make("Canvas"));
        Control("backBtn", scoreUI);
        GameObject content = Make("content", scoreUI);
        // The row is an inactive template, 600 by 95, handed to ScoreUIController together with
        // the content object.
        GameObject row = Make("scoreItem", scoreUI, active: false);
        ((RectTransform)row.transform).sizeDelta = new Vector2(600, 95);
        Fill(row.AddComponent<ScoreListItem>(), "m_Index", Make("index", row).AddComponent<Text>(),
            "m_NameLabel", Make("name", row).AddComponent<Text>(), "m_Score", Make("score", row).AddComponent<Text>());
        Fill(scoreUI.AddComponent<ScoreUIController>(), "m_ScoreListContent", content, "m_ScoreListItem", row);
    }

    /// <summary>
    /// x and y are set after parenting, so they are relative to the parent. An inactive object also
    /// hides its children from Find.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, bool active = true)
    {
        var gameObject = new GameObject(name);
        gameObject.transform.SetParent(parent?.transform);
        gameObject.transform.localPosition = new Vector3(x, y, 0);
        gameObject.SetActive(active);
        return gameObject;
    }

    static GameObject Control(string name, GameObject parent, float x = 0, float y = 0)
    {
        GameObject control = Make(name, parent, x, y);
        // Each control gets an Image as its Button's target graphic.
        control.AddComponent<Button>().targetGraphic = control.AddComponent<Image>();
        return control;
    }

    // Sets serialized fields by name, as a scene file does.
    static void Fill(Component component, params object[] fields)
    {
        // fields alternates names and values, so Fill(c, "m_Logo", logo) sets one field. Only
        // private fields declared on the component's own class are found: for any other name
        // GetField returns null and the call throws, as does a value of the wrong type.
        for (int i = 0; i < fields.Length; i += 2)
            component.GetType().GetField((string)fields[i], BindingFlags.Instance | BindingFlags.NonPublic).SetValue(component, fields[i + 1]);
    }
}
