/*
 * Tests the earth scene, where fireballs fly toward an earth in each half and a touch on a
 * fireball removes it and scores 10. Ball waits for an on-screen fireball of one side and picks
 * the one farthest from that side's earth. Dist measures flat x–y distance, and Turn reads how an
 * object is rotated, to tell whether an earth spins. Scores, Record.setScore, sounds and the end
 * panel are checked after Host.Do steps.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class EarthTests
{
    /// <summary>
    /// The visible area is taken as |x| &lt; 6 and |y| &lt; 3.2 in world units.
    /// </summary>
    static bool OnScreen(GameObject o) => System.Math.Abs(o.transform.position.x) < 6 && System.Math.Abs(o.transform.position.y) < 3.2f;

    static GameObject Ball(string name)
    {
        // Up to 30 waits of 0.05 seconds; if no fireball is on screen by then, First below throws.
        for (int i = 0; i < 30 && !Play.Active(name).Any(OnScreen); i++)
        {
            Host.Do("wait 0.05");
        }
        // name[4] is the side letter of ballL or ballR, giving earthL or earthR; ordering by
        // negative distance puts the farthest fireball first.
        return Play.Active(name).Where(OnScreen).OrderBy(b => -Dist(b, "earth" + name[4])).First();
    }

    /// <summary>
    /// The x of the rotated up vector changes as the object spins, so two differing readings mean
    /// it turned.
    /// </summary>
    static float Turn(GameObject o) => (o.transform.rotation * new Vector3(0, 1, 0)).x;

    /// <summary>
    /// The left player takes one fireball for 10 points. The right side is left alone until its
    /// earth is hit, which alone brings no end panel; the untouched left side ends within four more
    /// seconds.
    /// </summary>
    [Fact]
    public void GamePlayedThroughTheScene()
    {
        Play.Open("earth");
        Host.Do("click single");
        GameObject ball = Ball("ballL");
        Host.Do("touch " + Play.At(ball.transform.position));
        Host.Do("release");
        Assert.False(ball.activeSelf);
        Assert.Equal("10", Play.Text("scoreL"));

        // Polls for up to 6 seconds for setScore[7] to leave 1, which marks the right side's end.
        for (int i = 0; Record.setScore[7] > 0 && i < 60; i++)
        {
            Host.Do("wait 0.1");
        }
        Host.Do("wait 0.1");
        Assert.Equal(-1, Record.setScore[7]);
        Assert.Empty(Play.Active("ballR"));
        Assert.True(GameObject.Find("dead").transform.position.x > 0);
        // Kept to show below that the dead right earth stops turning.
        float turn = Turn(GameObject.Find("earthR"));
        Assert.Null(GameObject.Find("end"));

        Host.Do("wait 4");
        Assert.Equal(turn, Turn(GameObject.Find("earthR")));
        Assert.Empty(Play.Active("ballL"));
        Assert.True(GameObject.Find("end").activeInHierarchy);
        Assert.Equal("Left win", Play.Text("Text"));
        Assert.Equal("10", Play.Text("high"));
    }

    /// <summary>
    /// Each side's first fireball sounds at the start, left before right, and comes from beyond the
    /// top or bottom (|y| &gt; 5) or past the outer edge (|x| &gt; 7.8). After 1.4 seconds it is
    /// within 3 units of its earth, and by 1.55 seconds a second one has come in.
    /// </summary>
    [Fact]
    public void FireballsComeFromTheEdgesOfEachHalfEveryOneAndAHalfSecondsAndGlideToTheirEarth()
    {
        Play.Open("earth");
        Host.Do("click single");
        Assert.Equal(new[] { "ballL", "ballR" }, AudioSource.played.Select(s => s.name).Where(n => n.StartsWith("ball")));
        GameObject left = Play.Active("ballL").Single(), right = Play.Active("ballR").Single();
        Assert.True(left.transform.position.x < -0.3f && (System.Math.Abs(left.transform.position.y) > 5 || left.transform.position.x < -7.8f));
        Assert.True(right.transform.position.x > 0.3f && (System.Math.Abs(right.transform.position.y) > 5 || right.transform.position.x > 7.8f));
        float turn = Turn(GameObject.Find("earthL"));
        Host.Do("wait 1.4");
        Assert.True(Turn(GameObject.Find("earthL")) != turn);
        Assert.True(Dist(left, "earthL") < 3 && Dist(right, "earthR") < 3);
        Assert.Single(Play.Active("ballL"));
        Host.Do("wait 0.15");
        Assert.Equal(2, Play.Active("ballL").Length);
        Assert.Equal(2, Play.Active("ballR").Length);
    }

    /// <summary>
    /// Ignores z, so only the distance on the screen plane counts.
    /// </summary>
    static float Dist(GameObject o, string earth)
    {
        Vector3 d = o.transform.position - GameObject.Find(earth).transform.position;
        return (float)System.Math.Sqrt(d.x * d.x + d.y * d.y);
    }

    /// <summary>
    /// A finger held on a fireball takes it at once, before any release, and takes no other while
    /// it stays down.
    /// </summary>
    [Fact]
    public void AHeldFingerTakesOneFireballAndASecondFingerTakesItsOwnSide()
    {
        Play.Open("earth");
        Host.Do("click single");
        GameObject left = Ball("ballL"), right = Ball("ballR");
        Host.Do("touch " + Play.At(left.transform.position));
        Assert.False(left.activeSelf);
        // This touch line comes before the release, and it leaves the right fireball in place.
        Host.Do("touch " + Play.At(right.transform.position));
        Assert.True(right.activeSelf);
        Host.Do("release");
        // Only the first take scored: left 10, right 0.
        Assert.Equal(new[] { 10, 0 }, new[] { Record.setScore[4], Record.setScore[5] });
        Host.Do("touch " + Play.At(right.transform.position));
        Host.Do("release");
        Assert.False(right.activeSelf);

        // The left finger holds; the right player's tap on its own fireball still counts.
        left = Ball("ballL");
        right = Ball("ballR");
        string held = Play.At(left.transform.position);
        Host.Do("touch " + held);
        Assert.False(left.activeSelf);
        // Two points: the held left finger stays down and a second finger lands on the right
        // fireball, which counts for the right side.
        Host.Do("touch " + held + " " + Play.At(right.transform.position));
        Assert.False(right.activeSelf);
        Assert.Equal(new[] { 20, 20 }, new[] { Record.setScore[4], Record.setScore[5] });
    }

    /// <summary>
    /// In two-player mode the left score moves below the middle, turns upside down and aligns
    /// right.
    /// </summary>
    [Fact]
    public void TwoPlayerModeTurnsTheLeftScore()
    {
        Play.Open("earth");
        GameObject scoreL = GameObject.Find("scoreL");
        Host.Do("click two");
        Assert.True(scoreL.transform.position.y < 0);
        Assert.Equal(-1, (scoreL.transform.rotation * new Vector3(0, 1, 0)).y, 3);
        Assert.Equal(TextAnchor.MiddleRight, scoreL.GetComponent<Text>().alignment);
    }
}
