/*
 * Builds a scene by hand: a prefab with Pillar and AudioSource is cloned as pillarL at x 0 and
 * pillarR at x 6.9, and both are set to move and score. The engine then runs for fixed spans of
 * seconds. The theory runs with setScore[3] at 1 and at 0, and checks whether the pillars play a
 * sound when they score.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PillarTests
{
    [Theory]
    [InlineData(1)]
    [InlineData(0)]
    public void PillarPastItsScorePointScoresOnceAndHidesPastItsEdge(int sound)
    {
        Play.Fresh();
        GameObject left = null, right = null;
        // Play.Load registers the builder under the scene name and loads it, so the pillars exist
        // before the first run.
        Play.Load("pillars", () =>
        {
            GameObject prefab = new GameObject("pillar").MakePrefab();
            prefab.AddComponent<Pillar>();
            prefab.AddComponent<AudioSource>();
            left = Object.Instantiate(prefab, new Vector3(0, 0, 0), Quaternion.identity);
            right = Object.Instantiate(prefab, new Vector3(6.9f, 0, 0), Quaternion.identity);
            left.name = "pillarL";
            right.name = "pillarR";
            foreach (GameObject pillar in new[] { left, right })
            {
                pillar.GetComponent<Pillar>().IsMove = 1;
                pillar.GetComponent<Pillar>().IsScore = 1;
            }
        });
        Record.setScore[3] = sound;
        Record.setScore[8] = 1;

        // Nothing is scored by 1.5 seconds; by 2.0 seconds each pillar has added 10 to its own
        // side.
        Engine.Run(1.5f);
        Assert.Equal(0, Record.setScore[4] + Record.setScore[5]);
        Engine.Run(0.5f);
        Assert.Equal(10, Record.setScore[4]);
        Assert.Equal(10, Record.setScore[5]);
        // Sorted by name so pillarL comes before pillarR; with sound at 0 no pillar plays.
        Assert.Equal(sound == 1 ? new[] { left, right } : new GameObject[0], AudioSource.played.Select(s => s.gameObject).OrderBy(o => o.name));
        Assert.True(left.activeSelf && right.activeSelf);

        // By 3.6 seconds both are hidden and the scores are unchanged, so each pillar scored only
        // once; each has moved more than 6.9 from its start, left to below -6.9 and right to below
        // 0.
        Engine.Run(1.6f);
        Assert.False(left.activeSelf || right.activeSelf);
        Assert.Equal(10, Record.setScore[4]);
        Assert.Equal(10, Record.setScore[5]);
        Assert.True(left.transform.position.x < -6.9f && right.transform.position.x < 0);
    }
}
