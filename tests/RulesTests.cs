/*
 * Checks the board's geometry rules directly, without starting the host: line crossing,
 * straight-line tests, the pins lying between two ends, and the spring easing. Pins are indexed on
 * a 5 by 5 grid, with index i at column i % 5 and row i / 5, so 12 is the centre (2,2).
 */
using System.Collections;
using UnityEngine;
using Xunit;

// The engine's state is static, as in Unity, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class RulesTests
{
    [Fact]
    public void CanDrawLineCrossesOnlyLinesWithoutACommonPin()
    {
        // Builds 25 pins under one parent with pin i at (i % 5, i / 5), then adds the LevelManager
        // to that parent.
        var grid = new GameObject("grid");
        for (int i = 0; i < 25; i++)
        {
            new GameObject("pin").transform.SetParent(grid.transform);
            grid.transform.GetChild(i).localPosition = new Vector3(i % 5, i / 5, 0);
        }
        LevelManager manager = grid.AddComponent<LevelManager>();

        Assert.True(manager.CanDrawLine(0, 12, 2, 10));
        Assert.False(manager.CanDrawLine(0, 12, 12, 2));
        Assert.False(manager.CanDrawLine(0, 1, 10, 11));
    }

    [Fact]
    public void AreChildsInSameLineFindsRowsColumnsAndDiagonals()
    {
        // Row 5-9, column 2-22 and the anti-diagonal 4-16 pass, but 0 at (0,0) and 7 at (2,1)
        // share no line.
        Assert.True(LevelManager.AreChildsInSameLine(5, 9));
        Assert.True(LevelManager.AreChildsInSameLine(2, 22));
        Assert.True(LevelManager.AreChildsInSameLine(4, 16));
        Assert.False(LevelManager.AreChildsInSameLine(0, 7));

        // With three pins, all of them must share one row, column or diagonal, and 13 at (3,2) is
        // off the diagonal through 0 and 6.
        Assert.True(LevelManager.AreChildsInSameLine(5, 7, 9));
        Assert.True(LevelManager.AreChildsInSameLine(1, 11, 21));
        Assert.True(LevelManager.AreChildsInSameLine(0, 6, 18));
        Assert.False(LevelManager.AreChildsInSameLine(0, 6, 13));
    }

    [Fact]
    public void FindSubChildsListsThePinsBetweenTheEnds()
    {
        // Pins 9 and 5 on row 1 give 6, 7 and 8, and pins 20 and 8 on an anti-diagonal give 16
        // then 12. Pins 0 and 7 are not in line, so nothing is listed.
        Assert.Equal(new ArrayList { 6, 7, 8 }, LevelGenerator.FindSubChilds(9, 5));
        Assert.Equal(new ArrayList { 7, 12 }, LevelGenerator.FindSubChilds(2, 17));
        Assert.Equal(new ArrayList { 16, 12 }, LevelGenerator.FindSubChilds(20, 8));
        Assert.Empty(LevelGenerator.FindSubChilds(0, 7));

        // The two ends follow the inner pins in argument order, but for neighbours such as 0 and 1
        // the list stays empty rather than holding just the ends.
        Assert.Equal(new ArrayList { 6, 7, 8, 9, 5 }, LevelGenerator.FindSubChildsWithParents(9, 5));
        Assert.Equal(new ArrayList { 7, 12, 2, 17 }, LevelGenerator.FindSubChildsWithParents(2, 17));
        Assert.Equal(new ArrayList { 6, 12, 0, 18 }, LevelGenerator.FindSubChildsWithParents(0, 18));
        Assert.Empty(LevelGenerator.FindSubChildsWithParents(0, 1));
    }

    [Fact]
    public void SpringEndsExactlyAndOvershootsBetween()
    {
        // At t = 0 and t = 1 the value is exactly the start and the end, and for t beyond 1 it
        // stays at the end. At t = 0.5, going from 0 to 1, it has already passed 1.
        Assert.Equal(2f, LevelManager.Spring(2f, 4f, 0f));
        Assert.Equal(4f, LevelManager.Spring(2f, 4f, 1f));
        Assert.Equal(4f, LevelManager.Spring(2f, 4f, 3f));
        Assert.True(LevelManager.Spring(0f, 1f, 0.5f) > 1f);
        // The Vector3 form lands exactly on the end at t = 1.
        Assert.Equal(new Vector3(0, 1, 2), LevelManager.Spring(Vector3.zero, new Vector3(0, 1, 2), 1f));
    }
}
