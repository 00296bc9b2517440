/*
 * Drives pulls on chapter 1 levels through the host's drag command and checks the printed board,
 * the saved prefs and the pins under the Grid object. Each drag names a start point and an end
 * point. A drag that pulls the middle of a link onto a pin splits that link in two, and any other
 * drag leaves the board as it was. The tests rely on the links each level starts with: link 0-10
 * on level 1, link 10-14 on level 3, and links 0-12 and 4-24 on level 4.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The player's move on the board, typed as drags from the middle of a line to a pin.
/// </summary>
public class PullTests : GameTest
{
    /// <summary>
    /// Looked up afresh on each call, so it reaches the board of the level opened last.
    /// </summary>
    static Transform Grid()
    {
        return GameObject.Find("Grid").transform;
    }

    [Fact]
    public void SolvingALevelClearsItAndPaysOnce()
    {
        Prefs(0, 0);
        OpenLevel(1);
        // Dragging from (0,1), the middle of link 0-10, onto pin 6 splits it into 0-6 and 6-10,
        // which is level 1's target.
        Assert.Contains("link 0-6\nlink 6-10\n", Play("drag 0 1 1 1", "show"));
        Assert.Contains("LevelCleared: 1 Level Cleared", Play("wait 4", "show"));
        Assert.Equal(10, PlayerPrefs.GetInt("Coins"));
        Assert.Equal(1, PlayerPrefs.GetInt("LevelCleared"));
        foreach (int pin in new[] { 0, 6, 10 })
        {
            // All three pins of the solved path show the bulb sprite.
            Assert.Equal("bulb", Grid().GetChild(pin).GetComponent<SpriteRenderer>().sprite.name);
        }

        // Solving level 1 a second time clears it again but leaves the coins at 10, so the level
        // pays only the first time.
        OpenLevel(1);
        Assert.Contains("LevelCleared: 1 Level Cleared", Play("drag 0 1 1 1", "wait 4", "show"));
        Assert.Equal(10, PlayerPrefs.GetInt("Coins"));

        OpenLevel(3);
        // Level 3 takes two pulls: 10-14 onto pin 6, then the new 6-14 from its middle (2.5,1.5)
        // onto pin 18.
        Play("drag 2 2 1 1", "drag 2.5 1.5 3 3", "wait 3");
        Assert.Equal(3, PlayerPrefs.GetInt("LevelCleared"));

        OpenLevel(4);
        Play("drag 4 2 2 2", "wait 3");
        Assert.Equal(4, PlayerPrefs.GetInt("LevelCleared"));
        // Levels 3 and 4 together bring the coins from 10 to 30.
        Assert.Equal(30, PlayerPrefs.GetInt("Coins"));
    }

    [Fact]
    public void DragsOffAPinOrALineChangeNothing()
    {
        Prefs(0, 0);
        string before = OpenLevel(1);
        // The first drag ends between pins, the second starts at (3,3) where no link runs, and the
        // third ends on pin 10, the link's own end, so the printed board matches the one OpenLevel
        // returned.
        Assert.Equal(before, Play("drag 0 1 2.5 0.5", "drag 3 3 1 1", "drag 0 1 0 2", "show"));
    }

    [Fact]
    public void UndoTakesBackTheLastPull()
    {
        Prefs(0, 3);
        OpenLevel(3);
        // Asked for before any pull is made, the previous move must not disturb the pull that
        // follows.
        Grid().GetComponent<LevelManager>().GetPreviousMove();
        Play("drag 2 2 1 1");
        // One undo restores link 10-14, leaves pin 6 with no children and keeps the grid at 25
        // pins.
        Assert.Contains("link 10-14\ntarget", Play("click Undo", "show"));
        Assert.Equal(0, Grid().GetChild(6).childCount);
        Assert.Equal(25, Grid().childCount);

        Play("drag 2 2 1 1", "drag 2.5 1.5 3 3");
        // Each undo takes back only the latest pull, one split at a time.
        Assert.Contains("link 6-14\nlink 10-6\ntarget", Play("click Undo", "show"));
        Assert.Contains("link 10-14\ntarget", Play("click Undo", "show"));

        OpenLevel(4);
        Play("drag 4 2 2 2");
        // The pull onto pin 12, already an end of link 0-12, adds a child under its first child,
        // and undo removes it again.
        Assert.Equal(1, Grid().GetChild(12).GetChild(0).childCount);
        Assert.Contains("link 0-12\nlink 4-24\ntarget", Play("click Undo", "show"));
        Assert.Equal(0, Grid().GetChild(12).GetChild(0).childCount);
    }

    [Fact]
    public void HintsTakeOnlyTheHintedPull()
    {
        Prefs(20, 3);
        OpenLevel(3);
        Play("click Hint", "wait 1.1");
        Assert.False(Grid().GetComponent<LevelGenerator>().CorrectStartPackage(Grid().GetChild(14).gameObject));
        // A pull onto pin 11 is not the hinted one, so the board keeps link 10-14 and the hand
        // stays.
        string refused = Play("drag 2 2 1 2", "show");
        Assert.Contains("link 10-14\ntarget", refused);
        Assert.Contains("hand", refused);
        Play("drag 2 2 1 1", "wait 0.5");
        // The hinted pull onto pin 6 is taken and moves the hint counter to 1.
        Assert.Equal(1, LevelGenerator.hintCounter);
        // Pulling link 10-6 from its middle onto pin 18 is refused; only the hint's next pull,
        // 6-14 onto pin 18, goes through, and after it the hand is gone.
        Assert.Contains("link 6-14\nlink 10-6\ntarget", Play("drag 0.5 1.5 3 3", "show"));
        string last = Play("drag 2.5 1.5 3 3", "show");
        Assert.Contains("link 6-18\nlink 10-6\nlink 18-14\n", last);
        Assert.DoesNotContain("hand", last);
    }

    [Fact]
    public void TutorialShowsTheMoveAndReturnsToTheMenu()
    {
        Prefs(0, 0);
        Host.Start();
        // The tutorial shows level 1's target with the hand at (0,1), where the pull starts.
        Assert.Contains("target 0-6\ntarget 6-10\nhand 0.00 1.00", Play(ToMenu, "click Tutorial", "wait 1", "show"));
        // Solving the tutorial returns to the menu and leaves both static flags false.
        Assert.Contains("scene: MainMenu", Play("drag 0 1 1 1", "wait 3", "show"));
        Assert.False(LevelGenerator.isTutorial || LevelGenerator.hintsRequested);
    }

    [Fact]
    public void GridValuesFollowLinksAndThePinsBetween()
    {
        Prefs(0, 0);
        OpenLevel(1);
        Play("drag 0 1 1 1");
        LevelGenerator generator = Grid().GetComponent<LevelGenerator>();
        // The pair 0-6 reads true after the pull, and 0-10, no longer a link, reads false.
        Assert.True(generator.GetGridValues(0, 6));
        Assert.False(generator.GetGridValues(0, 10));
        // After the undo and a drag ending on pin 5, which lies between 0 and 10, the pair 0-10
        // reads true.
        Play("click Undo", "drag 0 0.5 0 1");
        Assert.True(generator.GetGridValues(0, 10));

        OpenLevel(4);
        // On level 4, 0-24 reads false even though link 0-12 runs along that diagonal.
        Assert.False(Grid().GetComponent<LevelGenerator>().GetGridValues(0, 24));
    }
}
