/*
 * Steps through the consent screen, the splash, the menu, the chapter list and the level board
 * with its settings, hint and shop panels, using typed clicks and waits. Each test checks the
 * host's printed screen, the saved prefs, and the sprites and positions of UI objects. Most tests
 * set prefs first to choose the coins and cleared levels, then read back what the buttons changed.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The screens around the board and their buttons.
/// </summary>
public class ScreensTests : GameTest
{
    [Fact]
    public void FirstStartAsksForConsentOnce()
    {
        Host.Start();
        // With no Accepted pref the consent screen comes first, and Accept stays off until the
        // toggle is ticked; a second tick turns it off again.
        Assert.Contains("button Accept (off)", Play("show"));
        Assert.Contains("Checkmark: v\nbutton Toggle\nbutton Accept\n", Play("click Toggle", "show"));
        Assert.Contains("button Accept (off)", Play("click Toggle", "show"));
        // The camera aspect is 9/16 portrait, which is 0.5625.
        Assert.Equal(0.5625f, Camera.main.aspect);

        // After accepting, the consent scene still shows at 0.9 seconds, the splash by 1.1 seconds
        // and the menu by 3.2 seconds.
        Assert.Contains("scene: Consent", Play("click Toggle", "click Accept", "wait 0.9", "show"));
        Assert.Equal(1, PlayerPrefs.GetInt("Accepted"));
        Assert.Contains("scene: P-Splash", Play("wait 0.2", "show"));
        Assert.Contains("scene: MainMenu", Play("wait 2.1", "show"));
        Assert.False(GameObject.Find("next").GetComponent<SpriteRenderer>().enabled);

        // A second start, with Accepted now saved, shows no toggle but still reaches the splash
        // only after about a second.
        Host.Start();
        Assert.DoesNotContain("button Toggle", Play("show"));
        Assert.Contains("scene: P-Splash", Play("wait 1.1", "show"));
    }

    [Fact]
    public void ChapterOpensItsLevelListAndBackReturns()
    {
        Prefs(0, 1);
        Host.Start();
        // With one level cleared, level 1 shows the replay sprite and a cleared mark, level 2
        // shows the play sprite, and level 3 has no button.
        Assert.Contains("Title: Level 1/60", Play(ToMenu, "click Chapter1", "show"));
        Assert.Equal("replay", GameObject.Find("Play1").GetComponent<Image>().sprite.name);
        Assert.NotNull(GameObject.Find("Cleared1"));
        Assert.Equal("play", GameObject.Find("Play2").GetComponent<Image>().sprite.name);
        Assert.Null(GameObject.Find("Cleared2"));
        Assert.Null(GameObject.Find("Play3"));
        Assert.Null(GameObject.Find("Cleared3"));
        Assert.Contains("scene: MainMenu", Play("click Back", "show"));
    }

    [Fact]
    public void LevelButtonOpensTheBoardAndItsTarget()
    {
        Prefs(0, 1);
        string first = OpenLevel(1);
        Assert.Contains("levelNumberText: Level : 1", first);
        Assert.Contains("link 0-10\ntarget 0-6\ntarget 6-10\n", first);
        // With one level cleared, level 1 shows next but not previous, and level 2 shows previous
        // but not next.
        Assert.DoesNotContain("prevBtn", first);
        Assert.Contains("button nextBtn", first);

        string second = OpenLevel(2);
        Assert.Contains("button prevBtn", second);
        Assert.DoesNotContain("nextBtn", second);
    }

    [Fact]
    public void LevelButtonsLoadWhatTheySayButNotWhileHintsRun()
    {
        Prefs(20, 2);
        OpenLevel(2);
        // Previous, next and restart load levels 1, 2 and 2, and Menu goes back to the main menu.
        Assert.Contains("Level : 1", Play("click prevBtn", "show"));
        Assert.Contains("Level : 2", Play("click nextBtn", "show"));
        Assert.Contains("Level : 2", Play("click Restart", "show"));
        Assert.Contains("scene: MainMenu", Play("click Menu", "show"));

        OpenLevel(2);
        // Once a hint is running, restart, previous and next are ignored, so level 2 stays loaded
        // and the hand is still shown.
        string refused = Play("click Hint", "wait 1.1", "click Restart", "click prevBtn", "click nextBtn", "show");
        Assert.Contains("Level : 2", refused);
        Assert.Contains("hand ", refused);
    }

    [Fact]
    public void SettingsSwitchSoundAndMusic()
    {
        Prefs(0, 0);
        OpenLevel(1);
        Assert.Contains("button Sound", Play("click Settings", "show"));
        // Switching each one off moves its knob from x 100 to x 50, shows the off sprite and
        // clears the matching static flag.
        Play("click Sound", "click Music");
        foreach (string name in new[] { "Sound", "Music" })
        {
            Assert.Equal("off", GameObject.Find(name).GetComponent<Image>().sprite.name);
            Assert.Equal(50, GameObject.Find(name).GetComponent<RectTransform>().anchoredPosition.x);
        }
        Assert.False(LevelManager.isSound || LevelManager.isMusic);
        Play("click Sound");
        Assert.Equal("on", GameObject.Find("Sound").GetComponent<Image>().sprite.name);
        Assert.Equal(100, GameObject.Find("Sound").GetComponent<RectTransform>().anchoredPosition.x);
        // Closing settings removes its buttons from the printed screen.
        Assert.DoesNotContain("button Sound", Play("click SettingsClose", "show"));
    }

    [Fact]
    public void HintCostsTwentyCoinsAndShowsTheHand()
    {
        Prefs(25, 1);
        OpenLevel(2);
        // A hint costs 20 coins, taking 25 down to 5, and the hand appears only after a second, at
        // (0,1), then reaches (2,1) 0.4 seconds later.
        string bought = Play("click Hint", "show");
        Assert.Contains("Coins 5,", bought);
        Assert.DoesNotContain("hand", bought);
        Assert.Contains("hand 0.00 1.00", Play("wait 1", "show"));
        Assert.Contains("hand 2.00 1.00", Play("wait 0.4", "show"));

        // Clears the flag the bought hint set, so the next level opens without a running hint.
        LevelGenerator.hintsRequested = false;
        OpenLevel(2);
        // With only 5 coins left, Hint opens the shop at its Buy0 button and takes no coins.
        Assert.Contains("button Buy0", Play("click Hint", "show"));
        Assert.Equal(5, PlayerPrefs.GetInt("Coins"));
    }

    [Fact]
    public void ShopAddsCoinsOnlyWhenPaid()
    {
        Prefs(0, 0);
        OpenLevel(1);
        // An unpaid purchase adds nothing; after PayNextPurchase the same Buy1 adds 50000 coins
        // while inAppCoinsAdded stays 0.
        Assert.Contains("Coins 0,", Play("click Shop", "click Buy1", "show"));
        OnePF.OpenIAB.PayNextPurchase();
        Assert.Contains("Coins 50000,", Play("click Buy1", "show"));
        Assert.Equal(0, AppController.inAppCoinsAdded);
    }

    [Fact]
    public void EscapeQuits()
    {
        Prefs(0, 0);
        Host.Start();
        Play(ToMenu);
        // Command returns false once escape has quit the game from the menu.
        Assert.False(Host.Command("key escape", TextWriter.Null));
    }

    [Fact]
    public void OrientationSettingsSetTheAspect()
    {
        Host.Start();
        Camera.main.aspect = 1;
        // Starting from aspect 1, portrait sets 0.5625 (9/16) and landscape sets 16/9.
        UtilityAds.MobileSettings(UtilityAds.potrait);
        Assert.Equal(ScreenOrientation.Portrait, Screen.orientation);
        Assert.Equal(0.5625f, Camera.main.aspect);
        UtilityAds.MobileSettings(UtilityAds.landscape);
        Assert.Equal(16f / 9f, Camera.main.aspect);
    }
}
