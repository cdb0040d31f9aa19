/*
 * Drives the flyBird scene through the test host: Play.Open starts it, each test picks a mode with
 * a click, then touch, release and wait lines sent to Host.Do play it. The tests check birds,
 * pillars, scores, sounds and Record.setScore. Steer plays the left half, or both halves, by
 * tapping whenever a bird drops below its next pillar. In the full-game test the right bird is
 * never steered, so it sinks and dies first. Up reads an object's up direction in world space, and
 * a y of -1 means it is upside down.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BirdTests
{
    /// <summary>
    /// Rotates the unit up vector by the object's rotation; y near 1 is upright and near -1 is
    /// turned over, as the death and two-player checks expect.
    /// </summary>
    static Vector3 Up(GameObject o) => o.transform.rotation * new Vector3(0, 1, 0);

    // For that long, taps a half whenever its bird sinks below the gap of its next pillar (the right half only where asked).
    static void Steer(float seconds, bool right)
    {
        // Counts frames, not seconds: at 60 frames a second, 3 seconds gives end = frameCount +
        // 180, and the loop stops once the host's steps have moved frameCount that far.
        for (int end = Engine.frameCount + (int)(seconds * 60); Engine.frameCount < end;)
        {
            bool tapped = false;
            // Each tuple holds a bird, the object name of its pillars, the bird's x and a screen
            // point in its half; the fingers test shows that 1000 300 lifts only the right bird.
            foreach ((string bird, string pillars, float x, string finger) in right ? new[] { ("birdL", "pillarL", -3.2f, "300 300"), ("birdR", "pillarR", 3.2f, "1000 300") } : new[] { ("birdL", "pillarL", -3.2f, "300 300") })
            {
                // The next pillar is the nearest one whose x is still above the bird's x minus
                // 0.8, so a pillar counts until it is a little past the bird; with no pillar the
                // height falls back to 0.
                GameObject pillar = Play.Active(pillars).Where(p => p.transform.position.x > x - 0.8f).OrderBy(p => p.transform.position.x).FirstOrDefault();
                // Taps only when the bird is more than 0.2 below the pillar's y, so the bird keeps
                // near that height instead of rising past it.
                if (GameObject.Find(bird).transform.position.y < (pillar == null ? 0 : pillar.transform.position.y) - 0.2f)
                {
                    Host.Do("touch " + finger);
                    Host.Do("release");
                    tapped = true;
                }
            }
            // Waiting only when nothing was tapped lets the birds fall and the pillars move before
            // the next check.
            if (!tapped)
            {
                Host.Do("wait 0.05");
            }
        }
    }

    /// <summary>
    /// Only the left bird is steered for three seconds, so it passes one pillar for 10 points while
    /// the right bird falls and dies. Then the left bird is left alone until it dies too, and the
    /// end panel compares the two scores.
    /// </summary>
    [Fact]
    public void GamePlayedThroughTheScene()
    {
        Play.Open("flyBird");
        Host.Do("click single");
        GameObject birdL = GameObject.Find("birdL"), birdR = GameObject.Find("birdR");
        Steer(3, right: false);
        Assert.Equal("10", Play.Text("scoreL"));
        Assert.Contains(AudioSource.played, s => s.name == "pillarL");
        // setScore[6] and [7] read 1 while the left and right birds live and -1 once they are
        // dead, as the checks here and further down show.
        Assert.Equal(1, Record.setScore[6]);

        // The right bird sank to the floor and its pillars' lower pipes reach lower than that.
        Assert.Equal(-1, Record.setScore[7]);
        Assert.True(GameObject.Find("dead").transform.position.x > 0);
        Assert.Empty(Play.Active("pillarR"));
        Assert.Equal(-1, Up(birdR).y, 3);

        // Cleared so that the single birdL sound checked below can only come from the left bird's
        // death.
        AudioSource.played.Clear();
        // Up to 100 waits of 0.1 seconds; the left bird is no longer steered and falls until
        // setScore[6] leaves 1.
        for (int i = 0; Record.setScore[6] > 0 && i < 100; i++)
        {
            Host.Do("wait 0.1");
        }
        Assert.Equal(-1, Up(birdL).y, 3);
        Host.Do("wait 5");
        Assert.Single(AudioSource.played, s => s.name == "birdL");
        // Five seconds after its death the left bird lies at y -2.2.
        Assert.Equal(-2.2f, birdL.transform.position.y, 3);
        Assert.Empty(Play.Active("pillarL"));
        Assert.True(GameObject.Find("end").activeInHierarchy);
        // Only Left win or Draw is expected, because the right bird was never steered and died
        // first.
        Assert.Equal(Record.setScore[4] > Record.setScore[5] ? "Left win" : "Draw", Play.Text("Text"));
        Assert.Equal(Record.setScore[4].ToString(), Play.Text("high"));
    }

    /// <summary>
    /// Pillars start at x 0 on the left and 6.9 on the right. After 2.4 seconds each half still has
    /// one pillar, and by 2.6 seconds it has two, so a new pair arrives about every 2.5 seconds.
    /// </summary>
    [Fact]
    public void PillarsCrossEachHalfAPairEveryTwoAndAHalfSecondsWithGapsAtRandomHeights()
    {
        Play.Open("flyBird");
        Host.Do("click single");
        Assert.Equal(0, Play.Active("pillarL").Single().transform.position.x, 3);
        Assert.Equal(6.9f, Play.Active("pillarR").Single().transform.position.x, 3);
        // Both birds are steered so that neither dies, since a dead bird's half loses its pillars.
        Steer(2.4f, right: true);
        Assert.Single(Play.Active("pillarL"));
        Steer(0.2f, right: true);
        Assert.Equal(2, Play.Active("pillarL").Length);
        Assert.Equal(2, Play.Active("pillarR").Length);
        float[] heights = Play.Active("pillarL").Concat(Play.Active("pillarR")).Select(p => p.transform.position.y).ToArray();
        // All four heights lie in -0.8..2 and all differ; Play.Fresh seeds the random generator
        // with 7.
        Assert.All(heights, y => Assert.InRange(y, -0.8f, 2));
        Assert.Equal(4, heights.Distinct().Count());
    }

    /// <summary>
    /// A finger in the right half lifts only birdR. Touching both halves at once lifts both, and
    /// 0.8 seconds of holding pins each bird at the ceiling, y 3.2.
    /// </summary>
    [Fact]
    public void FingersLiftTheirOwnBirdsWhichStayBetweenFloorAndCeiling()
    {
        Play.Open("flyBird");
        Host.Do("click single");
        GameObject birdL = GameObject.Find("birdL"), birdR = GameObject.Find("birdR");
        Host.Do("touch 1000 300");
        Host.Do("wait 0.2");
        Assert.True(birdR.transform.position.y > 0.5f);
        Assert.True(birdL.transform.position.y < 0);
        // Four numbers give two touch points, here one in each half.
        Host.Do("touch 1000 300 300 300");
        Host.Do("wait 0.8");
        Assert.Equal(3.2f, birdL.transform.position.y, 3);
        Assert.Equal(3.2f, birdR.transform.position.y, 3);
    }

    [Fact]
    public void TwoPlayerModeTurnsTheLeftBirdOverAndShowsTheCeiling()
    {
        Play.Open("flyBird");
        Host.Do("click two");
        GameObject birdL = GameObject.Find("birdL"), scoreL = GameObject.Find("scoreL");
        // In two-player mode the left bird is turned upside down.
        Assert.Equal(-1, Up(birdL).y, 3);
        Assert.NotNull(GameObject.Find("frontGroundU"));
        Assert.NotNull(GameObject.Find("frontGroundU2"));
        Assert.True(scoreL.transform.position.y < 0);
        Assert.Equal(-1, Up(scoreL).y, 3);
        Assert.Equal(new Color32(255, 0, 0, 255), (Color32)scoreL.GetComponent<Text>().color);
        Assert.Equal(new Color32(255, 0, 0, 255), (Color32)GameObject.Find("scoreR").GetComponent<Text>().color);
        // The turned bird falls upward: untouched it climbs more than 0.4 in half a second, and a
        // tap drops it more than 0.4 within 0.1 seconds.
        float y = birdL.transform.position.y;
        Host.Do("wait 0.5");
        Assert.True(birdL.transform.position.y > y + 0.4f);
        y = birdL.transform.position.y;
        Host.Do("touch 300 300");
        Host.Do("wait 0.1");
        Assert.True(birdL.transform.position.y < y - 0.4f);
    }
}
