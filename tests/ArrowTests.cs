/*
 * Plays the game's "music" scene through Host commands ("click" a named object, "wait" a number of
 * seconds) and checks what follows on screen: arrow colours, the pads each row asks for, score
 * texts, timer bar sizes and values held in Record.setScore. Each test opens the scene and then
 * picks a mode by clicking "single" or "two". Row works out which pad each arrow asks for from the
 * way its rotation turns an up vector, so a test can press a whole row correctly. Colours orders
 * the arrows from left to right so that a test can compare colours by place.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ArrowTests
{
    /// <summary>
    /// The order matters: Row picks a name by index, with 0 for pointing up, 1 for down, 2 for left
    /// and 3 for right.
    /// </summary>
    static readonly string[] Pads = { "up", "down", "left", "right" };

    // The pads that a side's row asks for, read off the screen as its player sees it (across the table: turned round).
    static string[] Row(string side, bool across = false) => Play.Active("arrow" + side)
        .OrderBy(a => across ? -a.transform.position.x : a.transform.position.x)
        .Select(a =>
        {
            // An arrow turned 90 degrees about z takes (0, 1, 0) to (-1, 0, 0): y is inside ±0.5
            // and x < 0, so it reads as "left" plus the side. Across the table the vector (0, -1,
            // 0) is used, so an unturned arrow reads as "down".
            Vector3 up = a.transform.rotation * new Vector3(0, across ? -1 : 1, 0);
            return Pads[up.y > 0.5f ? 0 : up.y < -0.5f ? 1 : up.x < 0 ? 2 : 3] + side;
        }).ToArray();

    static void Press(string[] pads)
    {
        foreach (string pad in pads)
        {
            Host.Do("click " + pad);
        }
    }

    /// <summary>
    /// The cast to Color32 rounds each channel to a byte, so the exact 150 of grey compares equal.
    /// The order here is always left to right, with no across case.
    /// </summary>
    static Color32[] Colours(string side) => Play.Active("arrow" + side).OrderBy(a => a.transform.position.x).Select(a => (Color32)a.GetComponent<SpriteRenderer>().color).ToArray();

    static float Bar(string name) => GameObject.Find(name).GetComponent<Scrollbar>().size;

    [Fact]
    public void GamePlayedThroughTheScene()
    {
        Play.Open("music");
        Host.Do("click single");
        Color32 white = new Color32(255, 255, 255, 255), grey = new Color32(150, 150, 150, 255), cyan = new Color32(0, 255, 255, 255);
        Assert.Equal(new[] { white, white, white, white }, Colours("L"));
        Assert.Equal(new[] { cyan, cyan, cyan, cyan }, Colours("R"));
        string[] row = Row("L");
        // A correct first press turns only that arrow grey (white to grey on the left, cyan to 0,
        // 150, 150 on the right).
        Host.Do("click " + row[0]);
        Assert.Equal(new[] { grey, white, white, white }, Colours("L"));
        Host.Do("wait 1");
        Press(row.Skip(1).ToArray());
        Assert.Equal("10", Play.Text("scoreL"));
        Assert.Equal("success", AudioSource.played.Last().clip.name);
        Assert.True(Bar("timeL") > 0.98f);
        Assert.Equal(new[] { white, white, white, white }, Colours("L"));

        string[] rowR = Row("R");
        Host.Do("click " + rowR[0]);
        Assert.Equal(new Color32(0, 150, 150, 255), Colours("R")[0]);
        // Takes the first right pad that is not the row's second arrow, so the press is wrong: the
        // colours go back to cyan and the row stays the same.
        Host.Do("click " + Pads.Select(p => p + "R").First(p => p != rowR[1]));
        Assert.Equal(new[] { cyan, cyan, cyan, cyan }, Colours("R"));
        Assert.Equal(rowR, Row("R"));
        // Three correct presses out of four give no points.
        Press(rowR.Take(3).ToArray());
        Assert.Equal("0", Play.Text("scoreR"));

        // After about ten seconds in all, setScore[7] holds -1 and "end" is not yet found, because
        // Find only returns active objects. It shows after 1.1 more seconds.
        Host.Do("wait 9");
        Assert.Equal(-1, Record.setScore[7]);
        Assert.True(GameObject.Find("dead").transform.position.x > 0);
        Assert.Null(GameObject.Find("end"));
        Host.Do("wait 1.1");
        Assert.True(GameObject.Find("end").activeInHierarchy);
        Assert.Equal("Left win", Play.Text("Text"));
        Assert.Equal("10", Play.Text("high"));
    }

    [Fact]
    public void TimerBarsDrainFasterPastTwoHundredAndPastSixHundredPoints()
    {
        Play.Open("music");
        Host.Do("click single");
        Host.Do("wait 1");
        // The last argument is a precision in decimal places: 0.9 to two places after one second.
        Assert.Equal(0.9f, Bar("timeL"), 2);
        Assert.Equal(0.9f, Bar("timeR"), 2);
        // 21 rows at 10 points make 210, past 200. Forty more make 610, past 600, which matches
        // the "610" checked after the loop.
        foreach ((int rows, float left) in new[] { (21, 0.8f), (40, 0.7f) })
        {
            for (int i = 0; i < rows; i++)
            {
                Press(Row("L"));
            }
            Host.Do("wait 1");
            Assert.Equal(left, Bar("timeL"), 1);
        }
        Assert.Equal("610", Play.Text("scoreL"));
    }

    [Fact]
    public void TwoPlayerModeTurnsTheLeftSideRoundAndDrainsTheRightTwiceAsFast()
    {
        Play.Open("music");
        Vector3 first = GameObject.Find("arrowL").transform.position, pad = GameObject.Find("fangL").transform.position, bar = GameObject.Find("timeL").transform.position;
        Host.Do("click two");
        // Choosing two players moves the left arrows 2.4 to the right and mirrors their y about 0.
        // The pads and the bar are mirrored too and turned half round, so up becomes (0, -1).
        Assert.Equal(first.x + 2.4f, GameObject.Find("arrowL").transform.position.x, 3);
        Assert.Equal(-first.y, GameObject.Find("arrowL").transform.position.y, 3);
        foreach ((string name, Vector3 before) in new[] { ("fangL", pad), ("timeL", bar) })
        {
            Assert.Equal(-before.y, GameObject.Find(name).transform.position.y, 3);
            Assert.Equal(-1, (GameObject.Find(name).transform.rotation * new Vector3(0, 1, 0)).y, 3);
        }
        Assert.True(GameObject.Find("scoreL").transform.position.y < 0);
        // across: true reads the left row as a player on the far side sees it, reversing both the
        // order and the direction.
        Press(Row("L", across: true));
        Assert.Equal(10, Record.setScore[4]);
        Host.Do("wait 1");
        Assert.Equal(0.9f, Bar("timeL"), 2);
        // The right bar reads 0.8 against the left's 0.9 after the same second.
        Assert.Equal(0.8f, Bar("timeR"), 1);
    }
}
