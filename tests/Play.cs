using System;
using System.IO;
using System.Reflection.Emit;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Puts the game back to a first start, with a settings file of the tests' own.
static class Play
{
    public static void Fresh(bool keepSettings = false)
    {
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
    }

    // Runs Record's static constructor again, as a new start of the program would.
    static void RestartRecord()
    {
        DynamicMethod restart = new DynamicMethod("restart", null, null, typeof(Record).Module, true);
        ILGenerator il = restart.GetILGenerator();
        il.Emit(OpCodes.Call, typeof(Record).TypeInitializer);
        il.Emit(OpCodes.Ret);
        restart.Invoke(null, null);
    }

    public static void Load(string name, Action build)
    {
        SceneManager.builders[name] = build;
        SceneManager.LoadScene(name);
    }
}
