using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection.Emit;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Puts the game back to a first start, with a settings file of the tests' own.
static class Play
{
    public static void Fresh(bool keepSettings = false)
    {
        // A fixed file in the temp folder, so tests never touch real settings and later starts can
        // read what earlier ones saved.
        PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "program-tests-prefs.txt");
        if (!keepSettings)
        {
            File.Delete(PlayerPrefs.path);
        }
        RestartRecord();
        Time.timeScale = 1;
        Input.touches = new Touch[0];
        AudioSource.played.Clear();
        Application.quitRequested = false;
        // A fixed seed makes spawn places and timings repeat from run to run.
        UnityEngine.Random.InitState(7);
    }

    // Runs Record's static constructor again, as a new start of the program would.
    static void RestartRecord()
    {
        // Calling the type initializer directly sets Record's statics back to their first values,
        // even though the runtime has already run it once.
        DynamicMethod restart = new DynamicMethod("restart", null, null, typeof(Record).Module, true);
        ILGenerator il = restart.GetILGenerator();
        il.Emit(OpCodes.Call, typeof(Record).TypeInitializer);
        il.Emit(OpCodes.Ret);
        restart.Invoke(null, null);
    }

    public static void Load(string name, Action build)
    {
        // The builder must be registered before loading so that the scene is built from it.
        SceneManager.builders[name] = build;
        SceneManager.LoadScene(name);
    }

    // A game's scene opened from the menu, in that language (0 English, 1 Chinese).
    public static void Open(string scene, int language = 0)
    {
        Fresh();
        // Set before Host.Start so the scene opens in that language.
        Record.setScore[1] = language;
        Host.Start();
        SceneManager.LoadScene(scene);
        Engine.Step();
    }

    public static string Text(string name) => GameObject.Find(name).GetComponent<Text>().text;

    public static GameObject[] Active(string name) => Scene.loaded.Objects().Where(o => o.name == name && o.activeInHierarchy).ToArray();

    // A screen point, in pixels, as the host's touch line takes it.
    public static string At(Vector3 world)
    {
        Vector3 p = Camera.main.WorldToScreenPoint(world);
        // Invariant culture keeps a '.' decimal point, whatever the machine's locale.
        return p.x.ToString(CultureInfo.InvariantCulture) + " " + p.y.ToString(CultureInfo.InvariantCulture);
    }
}
