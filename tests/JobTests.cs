using System.IO;
using BigGustave;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The stand-in engine is static: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JobTests
{
    // Loads one of the example's scenes and runs its first frame, from a fresh game state.
    static void Load(string scene)
    {
        Scenes.Register();
        GameEngine.instance = new GameEngine();
        Time.timeScale = 1;
        SceneManager.LoadScene(scene);
        Host.Frame();
    }

    [Fact]
    public void Capture_saves_the_screen_and_a_rect_of_whole_pixels_as_png()
    {
        string dir = Directory.CreateTempSubdirectory().FullName;
        var capture = new Capture();
        capture.SaveScreenshot(Path.Combine(dir, "screen.png"));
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
        GameController made = UnitySingleton<GameController>.Instance;
        Assert.Same(Object.FindObjectOfType(typeof(GameController)), made);
        Keeper keeper = new GameObject("keeper").AddComponent<Keeper>();

        Load("Start");
        Assert.NotSame(director, UnitySingleton<UIDirector>.Instance);
        Assert.Same(GameObject.Find("UIDirector").GetComponent<UIDirector>(), UnitySingleton<UIDirector>.Instance);
        Assert.True(keeper);
        Keeper copy = new GameObject("keeper").AddComponent<Keeper>();
        Assert.False(copy);
        Assert.Same(keeper, Keeper.Instance);
    }
}
