/*
 * Starts the program from nothing through Host.Start and checks the start scene, the language
 * choice, the menu's sliding panels, saved settings and the way into each game. Play.Fresh with
 * keepSettings: true resets the static state but keeps the settings file, which is how the tests
 * see what a later start reads back. Label reads the Text found among a named object's children.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StartAndMenuTests
{
    static string Label(string name) => GameObject.Find(name).GetComponentInChildren<Text>().text;

    [Fact]
    public void FirstStartAsksForTheLanguageAndALaterStartGoesToTheMenu()
    {
        Play.Fresh();
        Host.Start();
        // By 1.6 seconds the logo has begun to fade.
        Host.Do("wait 1.6");
        Assert.True(GameObject.Find("logo").GetComponent<Image>().color.a < 1);
        // At 1.6 seconds this click leaves the start scene in place; after 8 more seconds the same
        // click goes to the menu.
        Host.Do("click englishB");
        Assert.Equal("start", Scene.loaded.name);

        Host.Do("wait 8");
        Host.Do("click englishB");
        Assert.Equal("menu", Scene.loaded.name);
        Assert.Equal(0, PlayerPrefs.GetInt("language"));
        Assert.Equal(2, PlayerPrefs.GetInt("start"));
        Assert.Equal("Start", Label("start"));

        // A later start with the file kept skips the language step: at 1.4 seconds the logo is
        // fully opaque, and by 1.6 seconds the menu is up.
        Play.Fresh(keepSettings: true);
        Host.Start();
        Host.Do("wait 1.4");
        Assert.Equal("start", Scene.loaded.name);
        Assert.Equal(1, GameObject.Find("logo").GetComponent<Image>().color.a);
        Host.Do("wait 0.2");
        Assert.Equal("menu", Scene.loaded.name);
        Assert.Equal(new[] { "Start", "Options", "Important note", "Exit" }, new[] { "start", "options", "note", "exit" }.Select(Label));
    }

    [Fact]
    public void MenuMovesItsPanelsKeepsEachSettingAndOpensTheGames()
    {
        Play.Fresh();
        Host.Start();
        Host.Do("wait 9");
        // chinaB switches the labels to Chinese.
        Host.Do("click chinaB");
        Assert.Equal("开始游戏", Label("start"));
        Host.Do("wait 0.5");
        Assert.True(GameObject.Find("backGround").GetComponent<SpriteRenderer>().color.b < 1);

        // Each panel slides to x 0 within a second and pushes menuB past 6.4. Its back button
        // slides the panel out to either side and brings menuB back to 0.
        foreach ((string open, string panel, string back) in new[] { ("options", "setB", "backOptions"), ("note", "aboutBox", "backNote"), ("start", "levelBox", "backLevels") })
        {
            Host.Do("click " + open);
            Host.Do("wait 1");
            Assert.Equal(0, GameObject.Find(panel).transform.position.x, 3);
            Assert.True(GameObject.Find("menuB").transform.position.x > 6.4f);
            Host.Do("click " + back);
            Host.Do("wait 1");
            Assert.True(GameObject.Find(panel).transform.position.x > 6.4f || GameObject.Find(panel).transform.position.x < -6.4f);
            Assert.Equal(0, GameObject.Find("menuB").transform.position.x, 3);
        }

        Host.Do("click options");
        Host.Do("wait 1");
        // Switches all three settings, so language goes from Chinese back to English.
        foreach (string setting in new[] { "music", "sound", "language" })
        {
            Host.Do("click " + setting);
        }
        Assert.False(GameObject.Find("backGround").GetComponent<AudioSource>().isPlaying);
        Assert.Equal(new[] { "Music Off", "Sound Off", "Back" }, new[] { "music", "sound", "backOptions" }.Select(Label));
        Assert.Equal("gameNameEnglish", GameObject.Find("gameName").GetComponent<SpriteRenderer>().sprite.name);

        Play.Fresh(keepSettings: true);
        Host.Start();
        Host.Do("wait 1.6");
        // The restart reads back 0 for setScore 2, 3 and 1, the values saved after the three
        // switches.
        Assert.Equal(new[] { 0, 0, 0 }, new[] { 2, 3, 1 }.Select(i => Record.setScore[i]));
        Assert.False(GameObject.Find("backGround").GetComponent<AudioSource>().isPlaying);
        // With the options panel out of view this click has no effect that the test can see, and
        // the scene stays menu.
        Host.Do("click music");
        Assert.Equal("menu", Scene.loaded.name);
        Host.Do("click options");
        Host.Do("wait 1");
        Host.Do("click music");
        Assert.True(GameObject.Find("backGround").GetComponent<AudioSource>().isPlaying);
        Assert.Equal("Music On", Label("music"));

        // Exit does nothing while the options panel is in view; after backOptions it requests
        // quit.
        Host.Do("click exit");
        Assert.False(Application.quitRequested);
        Host.Do("click backOptions");
        Host.Do("wait 1");
        Host.Do("click exit");
        Assert.True(Application.quitRequested);

        // Each level button does nothing until the start panel has slid in, then opens its game;
        // arrow opens the music scene.
        foreach ((string level, string scene) in new[] { ("plane", "plane"), ("bird", "flyBird"), ("earth", "earth"), ("arrow", "music") })
        {
            Play.Fresh(keepSettings: true);
            Host.Start();
            Host.Do("wait 1.6");
            Host.Do("click " + level);
            Assert.Equal("menu", Scene.loaded.name);
            Host.Do("click start");
            Host.Do("wait 1");
            Host.Do("click " + level);
            Assert.Equal(scene, Scene.loaded.name);
        }
    }
}
