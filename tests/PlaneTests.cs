/*
 * Tests the plane scene, where each half has a plane dragged by a finger, enemies that fire at it,
 * and bullets fired by the planes. Drag touches a plane and moves the finger to the target less
 * half a unit. EnemyWithin finds the first active enemy in an x range below a y. Crash drags a
 * plane onto an incoming enemy bullet until the plane is hit. BulletsOf reads an enemy's public
 * bullets array by reflection, and Play.At turns world points into the screen points Host.Do
 * takes.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PlaneTests
{
    static readonly string[] Enemies = { "enemy1", "enemy2", "enemy3", "enemy4" };

    // A finger on the plane, moved so that the plane (half a unit above the finger) stands at the target, then lifted.
    static void Drag(GameObject plane, Vector3 target)
    {
        Host.Do("touch " + Play.At(plane.transform.position));
        Host.Do("touch " + Play.At(target - new Vector3(0, 0.5f, 0)));
        Host.Do("release");
    }

    /// <summary>
    /// Returns the first match in the scene's object order, or null if no enemy is active in that x
    /// range below that y.
    /// </summary>
    static GameObject EnemyWithin(float fromX, float toX, float belowY) => Scene.loaded.Objects()
        .FirstOrDefault(o => Enemies.Contains(o.name) && o.activeInHierarchy && o.transform.position.x > fromX && o.transform.position.x < toX && o.transform.position.y < belowY);

    // Until the plane is hit: drags it onto an enemy bullet of its half once one comes within its reach.
    static void Crash(GameObject plane, string bullets)
    {
        // At most 100 rounds; a round with no bullet in reach waits 0.1 seconds.
        for (int i = 0; plane.activeSelf && i < 100; i++)
        {
            GameObject bullet = Play.Active(bullets).FirstOrDefault(b => b.transform.position.y > -2.5f && b.transform.position.y < 1.5f);
            if (bullet == null)
            {
                Host.Do("wait 0.1");
            }
            else
            {
                // Puts the plane 0.3 below the bullet.
                Drag(plane, bullet.transform.position - new Vector3(0, 0.3f, 0));
            }
        }
    }

    /// <summary>
    /// Single expects exactly one MonoBehaviour on the enemy, and that behaviour must have a public
    /// bullets field.
    /// </summary>
    static GameObject[] BulletsOf(GameObject enemy) =>
        enemy.GetComponents<MonoBehaviour>().Select(e => (GameObject[])e.GetType().GetField("bullets").GetValue(e)).Single();

    /// <summary>
    /// The left plane is placed beside the first left enemy and the right plane is crashed. Then
    /// the enemy is shot down for 10 points and its blast fades. Last, the left plane crashes and
    /// takes its half's enemies and their bullets with it before the end panel shows.
    /// </summary>
    [Fact]
    public void GamePlayedThroughTheScene()
    {
        Play.Open("plane");
        Host.Do("click single");
        GameObject playerL = GameObject.Find("playerL"), playerR = GameObject.Find("playerR");
        GameObject enemy = EnemyWithin(-7, 0, 5);
        Assert.Equal("enemy1", enemy.name);
        float x = enemy.transform.position.x;
        // Off the enemy's line of fire, but with the enemy in the plane's.
        Drag(playerL, new Vector3(x + (x < -3 ? 0.6f : -0.6f), -2.5f, 0));

        Crash(playerR, "enemyBulletR");
        Host.Do("wait 0.1");
        Assert.True(GameObject.Find("dead").transform.position.x > 0);
        // Once the right plane is hit, no enemy stays active in the right half.
        Assert.Null(EnemyWithin(0, 7, 5));
        Assert.Null(GameObject.Find("end"));

        // Allows up to 3 seconds for the left plane's fire to bring the enemy down.
        for (int i = 0; enemy.activeSelf && i < 30; i++)
        {
            Host.Do("wait 0.1");
        }
        Assert.Equal("10", Play.Text("scoreL"));
        // Single throws unless exactly one active blast stands at the enemy's x.
        GameObject blast = Assert.Single(Play.Active("blast"), b => b.transform.position.x == x);
        Host.Do("wait 0.6");
        Assert.False(blast.activeSelf);

        Crash(playerL, "enemyBulletL");
        // Positions are compared through their printed form.
        Assert.Contains(Play.Active("blast"), b => b.transform.position.ToString() == playerL.transform.position.ToString());
        // Taken before the wait, so the check below covers the enemies that were alive when the
        // plane was hit.
        GameObject[] alive = Scene.loaded.Objects().Where(o => Enemies.Contains(o.name) && o.activeInHierarchy && o.transform.position.x < 0).ToArray();
        Host.Do("wait 0.1");
        Assert.All(alive.Concat(alive.SelectMany(BulletsOf)), o => Assert.False(o.activeSelf));
        Assert.True(GameObject.Find("end").activeInHierarchy);
        Assert.Equal(Record.setScore[4] > Record.setScore[5] ? "Left win" : Record.setScore[4] < Record.setScore[5] ? "Right win" : "Draw", Play.Text("Text"));
        Assert.Equal(System.Math.Max(Record.setScore[4], Record.setScore[5]).ToString(), Play.Text("high"));
        Host.Do("click menuEnd");
        Assert.Equal("menu", Scene.loaded.name);
    }

    /// <summary>
    /// With sound off, by 0.75 seconds each half has one enemy bullet and by 0.9 seconds two, so
    /// enemies fire at the start and again near 0.8 seconds. By 1.2 seconds each plane has three
    /// bullets, fired near 0, 0.5 and 1.0 seconds, and no player sound has played.
    /// </summary>
    [Fact]
    public void BothPlanesFireEveryHalfSecondAndEnemiesEveryPointEight()
    {
        Play.Open("plane");
        Record.setScore[3] = 0;
        Host.Do("click single");
        Host.Do("wait 0.75");
        Assert.Single(Play.Active("enemyBulletL"));
        Assert.Single(Play.Active("enemyBulletR"));
        Host.Do("wait 0.15");
        Assert.Equal(2, Play.Active("enemyBulletL").Length);
        Assert.Equal(2, Play.Active("enemyBulletR").Length);
        Host.Do("wait 0.3");
        Assert.Equal(3, Play.Active("bulletL").Length);
        Assert.Equal(3, Play.Active("bulletR").Length);
        Assert.DoesNotContain(AudioSource.played, s => s.name.StartsWith("player"));
    }

    [Fact]
    public void TwoPlayerModeTurnsTheLeftSideAndEachFingerDragsItsOwnPlaneInItsHalf()
    {
        Play.Open("plane");
        Host.Do("click two");
        GameObject playerL = GameObject.Find("playerL"), playerR = GameObject.Find("playerR"), scoreL = GameObject.Find("scoreL");
        // In two-player mode the left plane sits near the top and is turned upside down.
        Assert.True(playerL.transform.position.y > 2);
        Assert.Equal(-1, (playerL.transform.rotation * new Vector3(0, 1, 0)).y, 3);
        Assert.True(scoreL.transform.position.y < 0);
        Assert.Equal(TextAnchor.MiddleRight, scoreL.GetComponent<Text>().alignment);
        GameObject enemy = EnemyWithin(-7, 0, 0);
        float y = enemy.transform.position.y;
        Host.Do("wait 0.5");
        Assert.True(enemy.transform.position.y > y);
        // The left plane's bullet starts below the plane, since it fires downward.
        Assert.True(Play.Active("bulletL").Single().transform.position.y < playerL.transform.position.y);

        // Both fingers go down on their planes.
        Host.Do("touch " + Play.At(playerL.transform.position) + " " + Play.At(playerR.transform.position));
        // The fingers are dragged to the far corners 1280 720 and 0 0, and each plane stops at the
        // edge of its own half: the left one at (-1.04, 2.96) and the right one at (1.04, -2.96).
        Host.Do("touch 1280 720 0 0");
        Assert.Equal(new Vector3(-1.04f, 2.96f, 0).ToString(), playerL.transform.position.ToString());
        Assert.Equal(new Vector3(1.04f, -2.96f, 0).ToString(), playerR.transform.position.ToString());
        // A finger at 200 300 brings the left plane to (-4.4, -1.1) and one at 1000 300 brings the
        // right plane to (3.6, -0.1).
        Host.Do("touch 200 300 1000 300");
        Assert.Equal(new Vector3(-4.4f, -1.1f, 0).ToString(), playerL.transform.position.ToString());
        Assert.Equal(new Vector3(3.6f, -0.1f, 0).ToString(), playerR.transform.position.ToString());
    }
}
