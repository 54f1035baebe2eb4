/*
 * Runs the example scenes through Host and checks the game by what can be observed: which screens
 * GameObject.Find reports as active, positions, alphas and texts, and the counters and fields the
 * library imitations record. Most tests begin with Load, which re-registers the scenes, resets the
 * time scale and loads a scene with one frame. The engine, game data and ad counters are static
 * and outlive a test, so a test that depends on one of them sets it first. StartGame adds a tap
 * and waits until the game has started.
 */
using System.Collections;
using System.IO;
using System.Linq;
using BigGustave;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The stand-in engine is static: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JobTests
{
    // Loads one of the example's scenes and runs its first frame, from a fresh game state.
    static void Load(string scene)
    {
        // Time.timeScale is reset because a pause test leaves it at 0, and the load destroys every
        // object that is not kept.
        Scenes.Register();
        Time.timeScale = 1;
        SceneManager.LoadScene(scene);
        // Loading runs no Awake, so this frame wakes and starts the scene's scripts.
        Host.Frame();
    }

    /// <summary>
    /// Find sees only objects active in the hierarchy, so a screen that exists but is hidden counts
    /// as not active.
    /// </summary>
    static bool Active(string name) => GameObject.Find(name) != null;

    // Taps the start screen and waits for its leaving to end in the game.
    static void StartGame()
    {
        Load("Start");
        Host.Tap();
        Host.Run(3.5f);
    }

    [Fact]
    public void Start_screen_opens_unpaused()
    {
        // pause is set first, so the last check shows that loading Start clears it.
        GameEngine.instance.pause = true;
        Load("Start");
        Assert.True(Active("StartUI"));
        Assert.False(Active("MainUI") || Active("ShopUI") || Active("CharactorUI"));
        Assert.False(GameEngine.instance.pause);
    }

    [Fact]
    public void CharactorBtn_shows_the_character_screen_with_the_click_sound()
    {
        Load("Start");
        Host.Click("charactorBtn");
        Assert.True(Active("CharactorUI"));
        Assert.False(Active("StartUI") || Active("GameScore"));
        Assert.Equal("click", GameObject.Find("UISound").GetComponent<AudioSource>().played.name);
    }

    [Fact]
    public void HeBtn_opens_the_other_app()
    {
        Load("Start");
        HEPlatform.openedApp = null;
        Host.Click("heBtn");
        Assert.Equal("com.beltedor.ToTheLand", HEPlatform.openedApp);
    }

    [Fact]
    public void ShareBtn_shows_the_shop()
    {
        Load("Start");
        Host.Click("shareBtn");
        Assert.True(Active("ShopUI"));
        Assert.False(Active("StartUI"));
    }

    [Fact]
    public void Sound_switch_mutes_and_after_a_reload_shows_off_and_unmutes()
    {
        Load("Start");
        Host.Click("soundSwitch");
        Assert.True(AudioListener.pause && AudioListener.volume == 0 && GameEngine.instance.mute);
        Load("Start");
        Toggle soundSwitch = GameObject.Find("soundSwitch").GetComponent<Toggle>();
        // The reloaded toggle is a new one, which starts on, so false here means the scene turned
        // it off from the static mute state that outlived the load.
        Assert.False(soundSwitch.isOn);
        Host.Click("soundSwitch");
        Assert.False(AudioListener.pause || GameEngine.instance.mute);
        Assert.Equal(1, AudioListener.volume);
        Assert.True(soundSwitch.isOn);
    }

    [Fact]
    public void A_tap_starts_the_game_and_a_click_on_a_control_does_not()
    {
        Load("Start");
        GameObject logo = GameObject.Find("logo");
        Toggle soundSwitch = GameObject.Find("soundSwitch").GetComponent<Toggle>();
        // A click also sets Fire1's button-up, but with the pointer over UI, and it does not start
        // the game.
        Host.Click("heBtn");
        Host.Run(3.5f);
        Assert.True(Active("StartUI"));
        Assert.Equal(0, Camera.main.transform.position.x);

        // The second tap comes one second after the first, and the checks follow 3.5 s after the
        // first tap.
        Host.Tap();
        Host.Run(1);
        Host.Tap();
        Host.Run(2.5f);
        Assert.Equal(-1600, logo.transform.position.x, 3);
        Assert.Equal(0, logo.GetComponent<Image>().alpha);
        Assert.Equal(0, soundSwitch.graphic.alpha);
        Assert.Equal(5.5, Camera.main.transform.position.x, 3);
        Assert.True(Active("MainUI") && Active("GameScore"));
        Assert.False(Active("StartUI"));
    }

    [Fact]
    public void UIDirector_shows_start_and_game_over_and_goes_back()
    {
        Load("Start");
        UIDirector director = UnitySingleton<UIDirector>.Instance;
        director.Back();
        Assert.True(Active("StartUI"));
        // The button's place before the game starts is kept, to check that ShowStart brings it
        // back there.
        Vector3 first = GameObject.Find("charactorBtn").transform.position;
        Host.Tap();
        Host.Run(3.5f);

        director.ShowStart();
        GameObject button = GameObject.Find("charactorBtn");
        Assert.Equal(first, button.transform.position);
        Assert.Equal(1, button.GetComponent<Image>().alpha);
        Assert.Equal(1, GameObject.Find("soundSwitch").GetComponent<Toggle>().targetGraphic.alpha);
        Assert.False(Active("MainUI") || Active("GameScore"));

        // Scores are best first, so 42 is the one shown.
        GameData.GetInstance().scores = new ArrayList { 42, 17 };
        director.ShowGameOver();
        Assert.Equal("42", GameObject.Find("bestScore").GetComponent<Text>().text);
        director.Back();
        Assert.True(Active("StartUI"));
        Assert.False(Active("GameOverUI"));
    }

    [Fact]
    public void UISound_plays_the_unlock_and_camera_clips()
    {
        Load("Start");
        AudioSource source = GameObject.Find("UISound").GetComponent<AudioSource>();
        UnitySingleton<UISound>.Instance.PlayCharacterUnlock();
        Assert.Equal("unlock", source.played.name);
        UnitySingleton<UISound>.Instance.PlayCamera();
        Assert.Equal("camera", source.played.name);
    }

    [Fact]
    public void PauseBtn_pauses_and_pops_in_the_panel_buttons_one_after_the_other()
    {
        StartGame();
        Host.Click("pauseBtn");
        GameObject panel = GameObject.Find("PausePanel");
        Assert.True(GameEngine.instance.pause);
        // With the time scale at 0, Time.deltaTime is 0, so whatever grows the buttons below must
        // go by unscaled time.
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(0.5f, panel.GetComponent<Image>().alpha);
        Host.Run(0.3f);
        // Child 0 is startBtn and child 1 is homeBtn. After 0.3 s only the first has grown, and by
        // 1.8 s the second is full size.
        Assert.True(panel.transform.GetChild(0).localScale.x > 0);
        Assert.Equal(0, panel.transform.GetChild(1).localScale.x);
        Host.Run(1.5f);
        Assert.Equal(1, panel.transform.GetChild(1).localScale.x, 3);
    }

    [Fact]
    public void StartBtn_resumes_and_the_next_pause_pops_in_again_one_after_the_other()
    {
        StartGame();
        Host.Click("pauseBtn");
        Host.Run(1.5f);
        Host.Click("startBtn");
        Assert.False(GameEngine.instance.pause);
        Assert.Equal(1, Time.timeScale);
        Assert.False(Active("PausePanel"));

        Host.Click("pauseBtn");
        Host.Run(0.3f);
        // homeBtn is back at scale 0 at 0.3 s into the second pause, so its pop-in starts over.
        Assert.Equal(0, GameObject.Find("PausePanel").transform.GetChild(1).localScale.x);
    }

    [Fact]
    public void Shop_backBtn_triggers_the_leave_animation()
    {
        Load("Start");
        Host.Click("shareBtn");
        Host.Click("backBtn");
        Assert.Equal("Leave", GameObject.Find("ShopUI").GetComponent<Animator>().trigger);
    }

    [Fact]
    public void Gold_panel_follows_the_gold()
    {
        GameData.GetInstance().gold = 120;
        Load("Start");
        Host.Click("shareBtn");
        // The shop became active during the click's input, after that frame's Awake and Start
        // passes, so GoldPanel wakes and starts in this frame.
        Host.Frame();
        Text label = GameObject.Find("goldText").GetComponent<Text>();
        Assert.Equal("120", label.text);
        GameData.GetInstance().gold = 95;
        // One frame is enough for the label to follow the new gold.
        Host.Frame();
        Assert.Equal("95", label.text);
    }

    [Fact]
    public void Score_list_shows_at_most_ten_rows_95_apart()
    {
        var scores = new ArrayList();
        // There are twelve scores, from 1000 down to 989. Ten rows give a content height of 10 ×
        // 95 = 950, and the third row sits at -2 × 95 = -190 and shows rank 3 and score 1000 - 2 =
        // 998.
        for (int i = 0; i < 12; i++) scores.Add(1000 - i);
        GameData.GetInstance().scores = scores;
        Load("Score");
        RectTransform content = (RectTransform)GameObject.Find("content").transform;
        Assert.Equal(10, content.childCount);
        Assert.Equal(950, content.sizeDelta.y);
        Transform row = content.GetChild(2);
        Assert.Equal(-190, row.localPosition.y);
        Assert.Equal(new[] { "3", "test2", "998" }, new[] { 0, 1, 2 }.Select(i => row.GetChild(i).GetComponent<Text>().text));
    }

    [Fact]
    public void Score_backBtn_goes_back_to_the_start_scene()
    {
        Load("Start");
        Load("Score");
        Host.Click("backBtn");
        Assert.Equal("Start", Host.scene);
        Assert.True(Active("StartUI"));
    }

    [Fact]
    public void Interstitials_show_and_reload_and_a_failed_load_is_asked_again()
    {
        InterstitialAd.shown = 0;
        Load("Start");
        AdManager.Instance.ShowInterstitial();
        AdManager.Instance.ShowInterstitial();
        Assert.Equal(2, InterstitialAd.shown);

        // While noFill is on, the interstitial load during this reload fails. The two calls after
        // it add one showing, taking the count from 2 to 3.
        InterstitialAd.noFill = true;
        Load("Start");
        InterstitialAd.noFill = false;
        AdManager.Instance.ShowInterstitial();
        AdManager.Instance.ShowInterstitial();
        Assert.Equal(3, InterstitialAd.shown);
    }

    [Fact]
    public void Video_is_shown_once_unity_ads_is_initialized_and_not_before()
    {
        Advertisement.initialized = false;
        Advertisement.videosShown = 0;
        Scenes.Register();
        // No frame runs after this load, so no script has had Awake or Start: the first request
        // shows nothing, and after one Frame the second shows a video watched to the end.
        SceneManager.LoadScene("Start");
        var ads = (AdManager)Object.FindObjectOfType(typeof(AdManager));
        ads.ShowAdVideo(new ShowOptions());
        Assert.Equal(0, Advertisement.videosShown);
        Host.Frame();
        ShowResult? result = null;
        ads.ShowAdVideo(new ShowOptions { resultCallback = r => result = r });
        Assert.Equal(1, Advertisement.videosShown);
        Assert.Equal(ShowResult.Finished, result);
    }

    [Fact]
    public void Capture_saves_the_screen_and_a_rect_of_whole_pixels_as_png()
    {
        string dir = Directory.CreateTempSubdirectory().FullName;
        var capture = new Capture();
        capture.SaveScreenshot(Path.Combine(dir, "screen.png"));
        // The 100.7 by 50.2 rect is cut to whole pixels, 100 by 50.
        Texture2D texture = capture.GetScreenshotAndSave(new Rect(10, 20, 100.7f, 50.2f), Path.Combine(dir, "rect.png"));
        Png screen = Png.Open(File.ReadAllBytes(Path.Combine(dir, "screen.png")));
        Png rect = Png.Open(File.ReadAllBytes(Path.Combine(dir, "rect.png")));
        Assert.Equal((Screen.width, Screen.height), (screen.Width, screen.Height));
        Assert.Equal((100, 50), (texture.width, texture.height));
        Assert.Equal((100, 50), (rect.Width, rect.Height));
    }

    class Keeper : UnitySingletonKeep<Keeper> { }

    [Fact]
    public void Singletons_find_or_make_the_instance_and_a_kept_one_survives_a_scene_load()
    {
        Load("Start");
        UIDirector director = UnitySingleton<UIDirector>.Instance;
        Assert.Same(GameObject.Find("UIDirector").GetComponent<UIDirector>(), director);
        // No scene object has a GameController, so Instance has to make one, which
        // FindObjectOfType then finds.
        GameController made = UnitySingleton<GameController>.Instance;
        Assert.Same(Object.FindObjectOfType(typeof(GameController)), made);
        // The lookup finds the kept one before its own Awake runs.
        var keeperObject = new GameObject("keeper");
        keeperObject.SetActive(false);
        // The object is inactive, so AddComponent runs no Awake yet.
        Keeper keeper = keeperObject.AddComponent<Keeper>();
        keeperObject.SetActive(true);
        Assert.Same(keeper, Keeper.Instance);
        Host.Frame();

        Load("Start");
        // The reload made a new UIDirector, and the destroyed one is not handed out.
        Assert.NotSame(director, UnitySingleton<UIDirector>.Instance);
        Assert.Same(GameObject.Find("UIDirector").GetComponent<UIDirector>(), UnitySingleton<UIDirector>.Instance);
        // A destroyed object converts to false, so true means keeper outlived the load.
        Assert.True(keeper);
        // AddComponent on an active object outside a load runs Awake at once, and by the next line
        // the second Keeper is already destroyed.
        Keeper copy = new GameObject("keeper").AddComponent<Keeper>();
        Assert.False(copy);
        Assert.Same(keeper, Keeper.Instance);
    }
}
