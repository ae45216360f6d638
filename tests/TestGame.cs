using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine's state is one for the process, as in a player: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game as play does, on a new device, and loads scenes as the scripts do.</summary>
public static class TestGame
{
    public static void NewDevice(string lang = "en_US.UTF-8")
    {
        System.Environment.SetEnvironmentVariable("LANG", lang);
        PlayerPrefs.DeleteAll();
        Input.axes.Clear();
        Engine.quit = false;
        Scenes.Start();
    }

    /// <summary>Loads the scene and runs its first frame (Awake and Start).</summary>
    public static void Load(string scene)
    {
        SceneManager.LoadScene(scene);
        Engine.Frame();
        Engine.Frame();
    }

    public static T Find<T>() where T : Object => Object.FindObjectOfType<T>();

    public static GameObject Named(string name) => GameObject.Find(name);

    public static GameObject Car => GameObject.FindGameObjectWithTag("playerCar");

    /// <summary>What a button's onClick does, as the start's `click` command.</summary>
    public static void Click(string method) => Commands.Run("click " + method);

    public static bool Playing(string sound) => System.Array.Find(Find<AudioManager>().listSounds, s => s.soundName == sound).soundSource.isPlaying;
}
