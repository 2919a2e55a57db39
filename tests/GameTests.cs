/*
 * Plays the game end to end through the SceneTest base. Run feeds scripted commands: tap a named
 * object, press a key or a dialog button, wait, pause, resume. The checks then read named texts
 * and visibility, the player fields, the current screen, and what the stubs print or record. To
 * start from a given level, a test sets the player fields, saves them with Logic.SavePlayer and
 * calls Restart.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The game's jobs, played through the example's scene as a player taps them.
/// </summary>
public class GameTests : SceneTest
{
    [Fact]
    public void StartsOnLevelOneForANewPlayerAndOnTheSavedLevelAfter()
    {
        Assert.Equal("APPLE", Answer());
        Assert.Equal("0", Text("Coins"));
        Assert.Equal(16, Game._Keys.Count(k => k.gameObject.activeSelf));
        Assert.Same(Game, Logic._CurrentScreen);

        // Saved fields come back on Restart: progress 3 is the PENGUIN level, and the coin label
        // shows the saved 40.
        Player._Progress = 3;
        Player._Coins = 40;
        Logic.SavePlayer();
        Restart();
        Assert.Equal("PENGUIN", Answer());
        Assert.Equal("40", Text("Coins"));
    }

    [Fact]
    public void KeysFillTheSlotsAndOnlyTheRightAnswerSolves()
    {
        Run("tap Menu", "tap Achievements", "tap MenuClose");
        TypeLetters("APPEL");
        Assert.Equal(1, Player._Progress);
        // APPEL fills the five slots and hides five of the 16 keys; clearing slots 3 and 4 empties
        // them and gives their E and L keys back, 11 + 2 = 13.
        Run("tap Slot3", "tap Slot4");
        Assert.Equal("", Text("Slot3"));
        Assert.Equal(13, Game._Keys.Count(k => k.gameObject.activeSelf));
        // L then E in the freed slots make APPLE: progress goes from 1 to 2 and the reward takes
        // the coins from 0 to 10, while the wrong APPEL left progress at 1.
        TypeLetters("LE");
        Assert.Equal(2, Player._Progress);
        Assert.Equal("10", Text("Coins"));
        Assert.True(Shown("Next"));
        // Once solved, the hints button and the keys go away and Next is shown to move on.
        Assert.False(Shown("Hints") || Shown("Key0"));

        Run("tap Next");
        TypeLetters(Answer());
        Assert.Equal(3, Player._Progress);
        // Reported holds only this id, so solving level 1 reported nothing and solving level 2,
        // reaching progress 3, reports this one.
        Assert.Equal(new[] { "ACHIEVEMENT_ID_BABY_STEP" }, Social.Reported);
    }

    [Fact]
    public void HintsChargeTheirCoinsOnlyWhenAffordableAndOnce()
    {
        // With no coins every hint tapped here is refused: coins stay 0 and no slot is exposed.
        Run("tap Hints", "tap Expose", "tap Solve");
        Assert.Equal(0, Player._Coins);
        Assert.DoesNotContain(Game._GuessLetters, s => s.isExposed);
        Run("tap HintsClose");

        Player._Coins = 100;
        // At 100 coins exposing a letter costs 15 (100 to 85) and puts the right letter in one
        // slot, and the game screen stays current.
        Run("tap Hints", "tap Expose");
        CGuessLetterGUI exposed = Game._GuessLetters.Single(s => s.isExposed);
        Assert.Equal(exposed._CorrectLetter, exposed._Letter.text);
        Assert.Equal(85, Player._Coins);
        Assert.Same(Game, Logic._CurrentScreen);

        Run("tap Hints", "tap RemoveLetters");
        Assert.Equal(70, Player._Coins);
        // RemoveLetters costs 15 more (85 to 70) and leaves only the answer's letters: the shown
        // keys plus the exposed letter are the answer's letters in some order.
        string left = string.Concat(Game._Keys.Where(k => k.gameObject.activeSelf).Select(k => k._Label.text)) + exposed._CorrectLetter;
        Assert.Equal(Answer().OrderBy(c => c), left.OrderBy(c => c));

        // A hint already used on this level costs nothing to tap again, so Expose and
        // RemoveLetters leave 70, while Solve still costs 20 (70 to 50) and moves progress to 2.
        Run("tap Hints", "tap Expose", "tap RemoveLetters");
        Assert.Equal(70, Player._Coins);
        Run("tap Solve");
        Assert.Equal(50, Player._Coins);
        Assert.Equal(2, Player._Progress);
    }

    [Fact]
    public void AUsedHintIsFreedOnTheNextLevel()
    {
        Player._Coins = 100;
        // The second Expose on the same level is free, 100 - 15 = 85; Solve costs 20 (85 to 65),
        // and on the next level Expose charges again, 65 - 15 = 50.
        Run("tap Hints", "tap Expose", "tap Hints", "tap Expose");
        Assert.Equal(85, Player._Coins);
        Run("tap Solve", "tap Next", "tap Hints", "tap Expose");
        Assert.Equal(50, Player._Coins);
    }

    [Fact]
    public void TheLevelInProgressComesBackAfterARestart()
    {
        Player._Coins = 100;
        Run("tap Hints", "tap Expose", "tap Hints", "tap RemoveLetters");
        // The key labels, which keys are shown and the exposed slot's index are taken before the
        // restart and must come back unchanged.
        string[] labels = Game._Keys.Select(k => k._Label.text).ToArray();
        bool[] shown = Game._Keys.Select(k => k.gameObject.activeSelf).ToArray();
        int exposed = Game._GuessLetters.Single(s => s.isExposed)._Index;

        Restart();
        Assert.Equal(labels, Game._Keys.Select(k => k._Label.text));
        Assert.Equal(shown, Game._Keys.Select(k => k.gameObject.activeSelf));
        Assert.True(Game._GuessLetters[exposed].isExposed);
        Assert.Equal("70", Text("Coins"));
        // The hints bought before the restart still count as used, so tapping them again leaves
        // the 70 coins.
        Run("tap Hints", "tap Expose", "tap RemoveLetters");
        Assert.Equal(70, Player._Coins);
    }

    [Fact]
    public void ARestartRightAfterASolveGoesOnWithANewKeyboardAndFreeHints()
    {
        Player._Coins = 10;
        // The restart comes right after solving level 1, so the game opens level 2, LIGHTHOUSE,
        // with all 16 keys shown and labelled.
        TypeLetters(Answer());
        Restart();
        Assert.Equal("LIGHTHOUSE", Answer());
        Assert.Equal(16, Game._Keys.Count(k => k.gameObject.activeSelf && k._Label.text != ""));
        Run("tap Hints");
        // The first two hint buttons are drawn at full alpha, so the hints used on the solved
        // level are not carried into the new one.
        Assert.All(Logic._HintsScreen._UseButtons.Take(2), b => Assert.Equal(1f, b._Sprite._Color.a));
    }

    [Fact]
    public void TheMenuReachesEachOfItsItems()
    {
        Run("tap Menu");
        // Opening the menu plays its music track, which shows in the printed output.
        Assert.Contains("(sound) MenuTrack", Printed());
        Assert.True(Shown("NewPuzzles"));
        Run("tap Shop");
        Assert.Same(Logic._ShopScreen, Logic._CurrentScreen);
        // Escape closes each screen opened from the menu and goes back to it, so the next tap
        // reaches the following item.
        Run("key Escape", "tap Settings");
        Assert.Same(Logic._SettingsScreen, Logic._CurrentScreen);
        Run("key Escape", "tap Friends");
        // Opening Friends switches Facebook on for the player.
        Assert.True(Player._FacebookActive);
        Assert.Same(Logic._FriendsScreen, Logic._CurrentScreen);
        Run("key Escape", "tap Achievements", "tap Share");
        string printed = Printed();
        Assert.Contains("(achievements) none", printed);
        Assert.Contains("OpenURL: mailto:?subject=", printed);
        // The share link is URL-escaped inside the mail, so ':' and '/' appear as %3A and %2F.
        Assert.Contains("http%3A%2F%2Fwww.quizgame.example", printed);
        Assert.Contains("ACHIEVEMENT_ID_ICONIC_MISSIONARY", Social.Reported);

        Run("tap NewPuzzles");
        Assert.Same(Game, Logic._CurrentScreen);
        // Unlock on the game screen opens the friends unlock form; Escape from it returns to the
        // game, not the menu, and the Unlock button is hidden after that.
        Run("tap Unlock");
        Assert.Same(Logic._FriendsUnlockScreen, Logic._CurrentScreen);
        Run("key Escape");
        Assert.Same(Game, Logic._CurrentScreen);
        Assert.False(Shown("Unlock"));

        Run("tap Menu", "tap Exit");
        Assert.True(Application.quitRequested);
        Assert.True(Shown("Goodbye"));
    }

    [Fact]
    public void AskingFriendsFromTheUnlockFormOpensTheNextPackAndFromTheMenuOnlySends()
    {
        // Sending from the menu's friends screen to the ticked Friend2 goes back to the menu and
        // unlocks no pack.
        Run("tap Menu", "tap Friends", "tap Friend2Check", "tap FriendsSend");
        Assert.Contains("(Facebook request sent to Sam)", Printed());
        Assert.Same(Logic._MenuScreen, Logic._CurrentScreen);
        Assert.Equal(0, Player._UpdatePacksUnlocked);

        Player._Progress = 12;
        Player._Coins = 30;
        // The saved keyboard is cleared so that the restart builds one for level 12, and the 30
        // coins pay for Solve at 20, finishing level 12, the last level the grid shows before an
        // unlock.
        Player._KeyboardLabels = null;
        Logic.SavePlayer();
        Restart();
        Run("tap Hints", "tap Solve", "tap Menu", "tap NewPuzzles", "tap Unlock", "tap UnlockFriendsSend");
        // Sending with no friend ticked sends no request and unlocks nothing.
        Assert.DoesNotContain("request sent", Printed());
        Assert.Equal(0, Player._UpdatePacksUnlocked);
        Run("tap UnlockFriend1Check", "tap UnlockFriend3Check", "tap UnlockFriendsSend");
        // With Alex and Kim ticked the request goes out, and the game returns to level 13,
        // WINDMILL, with its hints available.
        Assert.Contains("(Facebook request sent to Alex, Kim)", Printed());
        Assert.Same(Game, Logic._CurrentScreen);
        Assert.Equal("WINDMILL", Answer());
        Assert.True(Shown("Hints"));

        Restart();
        Assert.Equal("WINDMILL", Answer());
        Run("tap Levels");
        // After the unlock the grid reaches at least level 16, and the menu no longer offers
        // NewPuzzles.
        Assert.True(Shown("Level12Solved") && Shown("Level13Current") && Shown("Level16"));
        Run("key Escape", "tap Menu");
        Assert.False(Shown("NewPuzzles"));
    }

    [Fact]
    public void TheInfoScreenShowsTheSolvedLevelAndItsLinks()
    {
        TypeLetters(Answer());
        Run("tap Info");
        Assert.Equal("Apple", Text("InfoTitle"));
        string[] lines = Text("InfoText").Split('\n');
        // At character size 4 and glyph width 5 each line must fit 560 units, that is 560 / (4 *
        // 5) = 28 characters at most, and the text must wrap onto more than one line.
        Assert.True(lines.Length > 1 && lines.All(l => l.Length * 4f * Renderer.GlyphWidth <= 560f));
        Run("tap Wikipedia", "tap Store");
        string printed = Printed();
        Assert.Contains("OpenURL: http://en.wikipedia.org/wiki/Apple", printed);
        Assert.Contains("OpenURL: http://store.example/apps/fruit-facts", printed);
        // OnFetchedInfo is called directly with a text, and that text replaces the info text on
        // the open screen.
        Logic._InfoScreen.OnFetchedInfo("Fetched");
        Assert.Equal("Fetched", Text("InfoText"));

        Run("key Escape", "tap Next");
        TypeLetters(Answer());
        Run("tap Info");
        Assert.Equal("Lighthouse", Text("InfoTitle"));
        // Level 2's info has no store link, so the Store button is hidden.
        Assert.False(Shown("Store"));
    }

    [Fact]
    public void OnAShortScreenTheInfoTextIsSmallerAndWrappedAgain()
    {
        // Progress 2 makes level 1 a solved level that the grid can open.
        Player._Progress = 2;
        Logic.SavePlayer();
        Environment.SetEnvironmentVariable("SCREEN_HEIGHT", "768");
        Restart();
        // The variable is cleared right after the restart, so only that start sees the 768 height.
        Environment.SetEnvironmentVariable("SCREEN_HEIGHT", null);
        Run("tap Levels", "tap Level1", "tap Info");
        string[] lines = Text("InfoText").Split('\n');
        // At size 3 a line may hold 560 / 15 = 37 characters, and one line longer than 28 shows
        // the text was wrapped again for the smaller size.
        Assert.True(lines.All(l => l.Length * 3f * Renderer.GlyphWidth <= 560f));
        Assert.Contains(lines, l => l.Length * 4f * Renderer.GlyphWidth > 560f);
    }

    [Fact]
    public void TheSettingsSlidesSwitchSoundNotificationsAndFacebook()
    {
        Run("tap Menu", "tap Settings");
        // The output of opening the settings is read and dropped, so the next check sees only what
        // the following taps print.
        Printed();
        Run("tap Sounds", "tap Support");
        string printed = Printed();
        Assert.False(Player._MusicEnabled);
        Assert.Contains("OpenURL: mailto:support@quizgame.example", printed);
        // With sounds off neither tap prints a sound, and Support opens its mail link.
        Assert.DoesNotContain("(sound)", printed);
        Run("tap Notifications", "tap Facebook");
        Assert.True(Player._NotificationsDisabled);
        Assert.True(Player._FacebookActive);

        Restart();
        // The OFF slide and the silence survive the restart; tapping Sounds again turns sound on,
        // and that tap plays MenuClick.
        Run("tap Menu", "tap Settings", "tap Suggest");
        Assert.Equal(CSlideButton.EState.OFF, Logic._SettingsScreen._SoundsSlide._State);
        Assert.DoesNotContain("(sound)", Printed());
        Run("tap Sounds");
        Assert.Contains("(sound) MenuClick", Printed());
    }

    [Fact]
    public void AFailedFacebookSignInTurnsTheSlideBackOff()
    {
        Logic._Facebook._LoginFails = true;
        // wait 1 lets the failed sign-in answer arrive before the slide is checked.
        Run("tap Menu", "tap Settings", "tap Facebook", "wait 1");
        Assert.Equal(CSlideButton.EState.OFF, Logic._SettingsScreen._FacebookSlide._State);
        Assert.False(Player._FacebookActive);
        Run("key Escape", "tap Friends");
        // Without an active Facebook, tapping Friends leaves the menu current.
        Assert.Same(Logic._MenuScreen, Logic._CurrentScreen);
    }

    [Fact]
    public void ResetProgressAsksFirst()
    {
        TypeLetters(Answer());
        // Cancel in the confirm dialog keeps progress 2; Reset now! puts it back to 1 and the game
        // back at APPLE.
        Run("tap Next", "tap Menu", "tap Settings", "tap ResetProgress", "press Cancel");
        Assert.Equal(2, Player._Progress);
        Run("tap ResetProgress", "press Reset now!");
        Assert.Equal(1, Player._Progress);
        Assert.Equal("APPLE", Answer());
        Assert.Contains("Game progress has been reset.", Printed());
        // Two Escapes leave the settings and the menu; the grid then shows level 1 as current and
        // no level solved.
        Run("key Escape", "key Escape", "tap Levels");
        Assert.True(Shown("Level1Current") && Shown("Level2"));
        Assert.False(Shown("Level1Solved") || Shown("Level2Current"));
    }

    [Fact]
    public void SettingsLinksOpenAndLikeUsFallsBackToTheWebPage()
    {
        Run("tap Menu", "tap Settings", "tap Privacy", "tap Website", "tap Suggest");
        string printed = Printed();
        Assert.Contains("OpenURL: http://studio.example/privacypolicy/", printed);
        Assert.Contains("OpenURL: http://www.quizgame.example", printed);
        Assert.Contains("OpenURL: mailto:ideas@quizgame.example", printed);

        // Without a pause, after one second LikeUs falls back to the web page.
        Run("tap LikeUs", "wait 1");
        Assert.Contains("facebook.com/ExampleStudioPage", Printed());
        Run("tap LikeUs", "pause", "resume", "wait 1");
        printed = Printed();
        Assert.Contains("fb://page", printed);
        Assert.DoesNotContain("facebook.com/ExampleStudioPage", printed);
    }

    [Fact]
    public void TheLevelGridOpensSolvedLevelsAndTheCurrentOne()
    {
        TypeLetters(Answer());
        Run("tap Next");
        TypeLetters(Answer());
        Run("tap Levels");
        // After two solves, levels 1 and 2 are solved, level 3 is current, and the grid stops at
        // 12.
        Assert.True(Shown("Level1Solved") && Shown("Level3Current") && Shown("Level12"));
        Assert.False(Shown("Level3Solved") || Shown("Level13"));
        // Level 5 is not reached yet, so tapping it leaves the grid screen current.
        Run("tap Level5");
        Assert.Same(Logic._ThumbsScreen, Logic._CurrentScreen);
        Run("tap Level1");
        Assert.Same(Game, Logic._CurrentScreen);
        // Replaying solved level 1 shows its answer filled in along with Next, and Next then goes
        // to the current level 3, PENGUIN, not to level 2.
        Assert.Equal("A", Text("Slot0"));
        Assert.True(Shown("Next"));
        Run("tap Next");
        Assert.Equal("PENGUIN", Answer());
    }

    [Fact]
    public void AnUnpaidPurchaseAddsNothing()
    {
        // Billing answers unpaid until AnswerPaid is set, so Buy100 adds no coins and prints the
        // failure message.
        Run("tap Menu", "tap Shop", "tap Buy100");
        Assert.Contains("The purchase did not go through.", Printed());
        Assert.Equal(0, Player._Coins);
        Billing.AnswerPaid = true;
        Run("tap Buy300");
        Assert.Equal("300", Text("Coins"));
    }

    [Fact]
    public void FriendTicksCountOnTheCurrentScreen()
    {
        // Ticking 1, 2 and then 1 again leaves only Friend2 ticked, a count of 1.
        Run("tap Menu", "tap Friends", "tap Friend1Check", "tap Friend2Check", "tap Friend1Check");
        Assert.Equal("1", Text("FriendCount"));
        Run("key Escape", "tap NewPuzzles", "tap Unlock", "tap UnlockFriend3Check");
        // Each screen keeps its own count: one tick on the unlock form shows 1 there, and the
        // menu's friends screen still shows its own 1.
        Assert.Equal("1", Logic._FriendsUnlockScreen._SelectedCount.text);
        Assert.Equal("1", Logic._FriendsScreen._SelectedCount.text);
    }

    [Fact]
    public void TheLevelTypesColourReachesEveryScreen()
    {
        // Level 1 is of the Food type, and its primary colour tints the menu, hint, info, settings
        // and game buttons; after Next, the Places colour of level 2 replaces it.
        Color food = Logic._ColorSchemes.Single(s => s._Type == CGameLogic.EColorSchemeType.Food)._Primary;
        Assert.Equal(food, Logic._MenuScreen.menuItems[0]._Sprite._Color);
        Assert.Equal(food, Logic._HintsScreen._UseButtons[2]._NormalColor);
        Assert.Equal(food, Logic._InfoScreen._LinkButton._NormalColor);
        Assert.Equal(food, Logic._SettingsScreen.SlideSprites[0]._Color);
        Assert.Equal(food, Game._HintsButton._Sprite._Color);
        TypeLetters(Answer());
        Run("tap Next");
        Color places = Logic._ColorSchemes.Single(s => s._Type == CGameLogic.EColorSchemeType.Places)._Primary;
        Assert.Equal(places, Logic._SettingsScreen._BackButton._Sprite._Color);
        Assert.Equal(places, Logic._MenuScreen._NewPuzzles._Sprite._Color);
    }
}
