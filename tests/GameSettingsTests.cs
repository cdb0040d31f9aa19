/*
 * Runs one test for each of the four game scenes, paired with the object that plays that scene's
 * music. It goes through pause, the two settings, resume, pressing pause and resume in quick
 * succession, and leaving. Pause stops the music and opens the setting panel at once, but time
 * scale only drops to 0 between 0.4 and 0.6 seconds later; resume sets it to 1 straight away. When
 * leaving, the scene's private adNum field, read by reflection, tells whether an interstitial is
 * expected, and shown ones are counted through the Admob event.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// What the four games share, each through its own handler: pause, resume, the settings, and leaving.
public class GameSettingsTests
{
    [Theory]
    [InlineData("plane", "backGround")]
    [InlineData("flyBird", "backGround")]
    [InlineData("earth", "backGroundL")]
    [InlineData("music", "backGround")]
    public void PauseStopsTheGameSettingsAreKeptAndLeavingShowsTheAdWhenDrawn(string scene, string musicObject)
    {
        Play.Open(scene);
        int shown = 0;
        // Subscribed before any leaving, so every interstitial shown in this test is counted.
        admob.Admob.Instance().interstitialShown += () => shown++;
        AudioSource music = GameObject.Find(musicObject).GetComponent<AudioSource>();
        Host.Do("click single");
        Host.Do("click pause");
        Assert.True(GameObject.Find("setting").activeSelf);
        Assert.False(music.isPlaying);
        Host.Do("wait 0.4");
        // Time scale is still 1 at 0.4 seconds after the press and 0 by 0.6 seconds.
        Assert.Equal(1, Time.timeScale);
        Host.Do("wait 0.2");
        Assert.Equal(0, Time.timeScale);

        Host.Do("click music");
        Host.Do("click sound");
        Assert.Equal(new[] { "Music Off", "Sound Off" }, new[] { "music", "sound" }.Select(Play.Text));
        // Both settings are saved as 0 as soon as they are clicked.
        Assert.Equal(new[] { 0, 0 }, new[] { "music", "sound" }.Select(PlayerPrefs.GetInt));
        Host.Do("click resume");
        Assert.Equal(1, Time.timeScale);
        // Resume does not restart music that was switched off.
        Assert.False(music.isPlaying);
        Host.Do("wait 0.6");
        Assert.Null(GameObject.Find("setting"));

        // A press within the half second that the panel takes wins over the one before it.
        Host.Do("click pause");
        Host.Do("wait 0.2");
        Host.Do("click resume");
        Host.Do("wait 0.6");
        Assert.Equal(1, Time.timeScale);
        Assert.Null(GameObject.Find("setting"));
        // Resume at 0.6 seconds and pause again 0.2 seconds later: the last press wins, and the
        // game ends up paused.
        Host.Do("click pause");
        Host.Do("wait 0.6");
        Host.Do("click resume");
        Host.Do("wait 0.2");
        Host.Do("click pause");
        Host.Do("wait 0.6");
        Assert.Equal(0, Time.timeScale);
        Assert.True(GameObject.Find("setting").activeSelf);

        // Twelve rounds alternate restart (even i) and menu (odd i); after each one the game scene
        // is loaded again and stepped once, so the next round starts in the game.
        for (int i = 0; i < 12; i++)
        {
            // The scene's main behaviour is found as the active one with a private instance field
            // adNum.
            MonoBehaviour main = Scene.loaded.Active<MonoBehaviour>().First(b => b.GetType().GetField("adNum", BindingFlags.NonPublic | BindingFlags.Instance) != null);
            // An interstitial is expected only when adNum reads 8 before leaving.
            bool drawn = (int)main.GetType().GetField("adNum", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(main) == 8;
            int before = shown;
            Host.Do("click pause");
            Host.Do(i % 2 == 0 ? "click restart" : "click menu");
            Assert.Equal(i % 2 == 0 ? scene : "menu", Scene.loaded.name);
            Assert.Equal(drawn ? before + 1 : before, shown);
            Assert.Equal(1, Time.timeScale);
            // Music stays off after leaving, because the saved 0 carries into the restarted game
            // or the menu.
            Assert.False(GameObject.Find(i % 2 == 0 ? musicObject : "backGround").GetComponent<AudioSource>().isPlaying);
            UnityEngine.SceneManagement.SceneManager.LoadScene(scene);
            Engine.Step();
        }
        // Switching music back on inside the game starts it playing.
        Host.Do("click pause");
        Host.Do("wait 0.6");
        Host.Do("click music");
        Assert.True(GameObject.Find(musicObject).GetComponent<AudioSource>().isPlaying);
        Assert.Equal("Music On", Play.Text("music"));
    }
}
