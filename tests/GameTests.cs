/*
 * Drives the whole game end to end through Scene. The constructor clears the saved preferences,
 * and a test may then seed keys with PlayerPrefs.SetInt before calling Start. Start builds the
 * scene for a channel, and Do feeds it text commands. Each test then checks the returned screen
 * text, the console output captured in a StringWriter, and the state of the GameCtrl singleton.
 * Tests run one at a time because they share the PlayerPrefs file, the console writer and the
 * singletons.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test plays a fresh scene of the start, on a cleared save, with the typed commands.
/// </summary>
public class GameTests {

    /// <summary>
    /// Replaced on every Start, so output from an earlier Start in the same test is gone;
    /// InterstitialAfterLevelSixByChannel relies on this to count Admob lines for the second
    /// channel only.
    /// </summary>
    StringWriter output;

    /// <summary>
    /// Looked up on each access rather than stored, because a test can call Start more than once
    /// and each call builds a new scene.
    /// </summary>
    GameCtrl Game {
        get {
            return Singleton<GameCtrl>.Instance;
        }
    }

    /// <summary>
    /// xUnit makes a new instance for every test, so every test begins with the save file deleted.
    /// </summary>
    public GameTests() {
        PlayerPrefs.DeleteAll();
    }

    /// <summary>
    /// The console is redirected before the build so that what the build prints, such as the bgm
    /// line checked in the first test, is captured.
    /// </summary>
    void Start(EChannelType channel = EChannelType.Normal) {
        output = new StringWriter();
        Console.SetOut(output);
        Scene.Build(channel);
    }

    /// <summary>
    /// Runs the commands in order and returns only the screen after the last one, or null when no
    /// command is given.
    /// </summary>
    string Do(params string[] commands) {
        string screen = null;
        foreach (string command in commands) {
            screen = Scene.Command(command);
        }
        return screen;
    }

    /// <summary>
    /// Opens the given level from the start panel, holds Horizontal at 1 and waits 3 seconds, which
    /// is enough to reach the target; the axis stays held afterwards, so later levels are won too
    /// unless a test sets it back to 0.
    /// </summary>
    string WinLevel(int level) {
        return Do("click buttonStart", "click button " + level, "axis Horizontal 1", "wait 3");
    }

    [Fact]
    public void StartsInMenuWithMusicTablesAndFreshSave() {
        Start();
        Assert.Equal(EGameState.Menu, Game.gameState);
        Assert.Equal("StartPanel: [buttonStart] [buttonInfo]\n", Scene.Screen());
        Assert.Contains("play bgm1 loop volume 0.2", output.ToString());
        // 31 levels are loaded and the hint for level 31 sits at index 30, so the list is
        // zero-based while level numbers start at 1.
        Assert.Equal(31, Game.LevelDatas.Count);
        Assert.Equal("Hint for level 31.", Game.LevelDatas[30].tip);
        Assert.Equal(1, Game.ShopDatas[0].count);
        Assert.Equal(1, Game.CurMaxLevelId);
        // A fresh save starts with level 1 as the highest open level and 2 hints.
        Assert.Equal(2, Game.TipCount);
    }

    [Fact]
    public void LevelGridShowsProgressIgnoresLockedCellsAndLinks() {
        // The seeded save opens levels 1 and 2 and gives level 1 two stars, which the grid shows
        // as "* *" before its label; the other 29 of the 31 cells show a lock.
        PlayerPrefs.SetInt("CurGameLevel", 2);
        PlayerPrefs.SetInt("LEVEL_STAR_1", 2);
        Start();
        string grid = Do("click buttonStart");
        Assert.StartsWith("LevelPanel: [buttonMain] [buttonMore] [button] * * \"1\" [button] \"2\" [button] lockObj", grid);
        Assert.Equal(31, Regex.Matches(grid, @"\[button\]").Count);
        Assert.Equal(29, Regex.Matches(grid, "lockObj").Count);
        // Level 3 is locked, so clicking it leaves the grid text unchanged.
        Assert.Equal(grid, Do("click button 3"));
        Assert.StartsWith("StartPanel", Do("click buttonMain"));
        Do("click buttonStart", "click buttonMore");
        Assert.Contains("open url " + UConst.MORE_GAME_URL, output.ToString());
    }

    [Fact]
    public void OpenCellPlaysLevelWithFullTimeBarThatCountsDown() {
        Start();
        string screen = Do("click buttonStart", "click button");
        // The unit starts at x -2 and the target at x 2, so the unit has 4 units to cover.
        Assert.Contains("[buttonTip] \"2\" \"Level 1\" timeBar 1.00\nunit (-2.00, 0.00) target (2.00, 0.00)", screen);
        Do("wait 1");
        // One second in, the bar has dropped to about 0.9; the range allows for frame steps.
        Assert.InRange(Game.playPanel.timeBar.fillAmount, 0.88f, 0.92f);
    }

    [Fact]
    public void TimeOutFailsAfterResultDelay() {
        Start();
        // At 10.5 seconds the level has run out of time, but the result panel appears only after a
        // further delay, shown by the extra second.
        Assert.DoesNotContain("ResultPanel", Do("click buttonStart", "click button", "wait 10.5"));
        string screen = Do("wait 1");
        Assert.Contains("ResultPanel: [buttonMain] [buttonRestart] [buttonFreeTip] [buttonQQ] \"Failure!\"\n", screen);
    }

    [Fact]
    public void ReachingTargetWinsRecordsTimeStarsAndUnlocksNext() {
        Start();
        Assert.Contains("ResultPanel: [buttonNext] [buttonMain] [buttonFreeTip] [buttonQQ] \"Success!\" * * *\n", WinLevel(1));
        // The recorded time for level 1, read with index 1, lies between 1.5 and 2 seconds, well
        // inside the 3 seconds waited.
        Assert.InRange(Resources.Load<LevelDataTime>("New Level Data Time").scores[1], 1.5f, 2f);
        Assert.Equal(3, Game.GetLevelStar(1));
        Assert.Equal(2, Game.CurMaxLevelId);
    }

    [Fact]
    public void ResultPanelNextRestartAndMain() {
        Start();
        WinLevel(1);
        // Releasing the axis keeps level 2 from being won, so waiting 12 seconds times it out and
        // brings up the failure panel with its restart button.
        Assert.Contains("\"Level 2\"", Do("click buttonNext", "axis Horizontal 0", "wait 12"));
        string screen = Do("click buttonRestart");
        Assert.Contains("\"Level 2\" timeBar 1.00", screen);
        Assert.DoesNotContain("ResultPanel", screen);
        Assert.StartsWith("LevelPanel", Do("wait 12", "click buttonMain 2"));
    }

    [Fact]
    public void HudReplaysTogglesSoundAndGoesToStart() {
        Start();
        string screen = Do("click buttonStart", "click button", "wait 3", "click buttonReplay");
        Assert.Contains("timeBar 1.00", screen);
        Do("wait 1");
        Assert.InRange(Game.playPanel.timeBar.fillAmount, 0.88f, 0.92f);
        AudioSource music = Singleton<SoundManager>.Instance.GetComponent<AudioSource>();
        // Turning sound off stops the music and clears SoundOpen; turning it back on restores both
        // and swaps the sprite.
        Assert.Contains("buttonAudioImage spriteAudioClose", Do("click buttonAudio"));
        Assert.False(music.isPlaying || Singleton<SoundManager>.Instance.SoundOpen);
        Assert.Contains("buttonAudioImage spriteAudioOpen", Do("click buttonAudio"));
        Assert.True(music.isPlaying && Singleton<SoundManager>.Instance.SoundOpen);
        Assert.Equal("StartPanel: [buttonStart] [buttonInfo]\n", Do("click buttonMain", "wait 12"));
        // Leaving to the start panel hides both the unit and the level objects.
        Assert.False(Game.curUnit.gameObject.activeSelf || Game.curGameLevel.gameObject.activeSelf);
    }

    [Fact]
    public void HintShowsLevelTipSpendsOneThenShopWhenNoneLeft() {
        // With one hint saved, the first use spends it and shows the level's tip; the second use,
        // with none left, opens the shop instead.
        PlayerPrefs.SetInt("GAME_TIP_COUNT", 1);
        Start();
        string screen = Do("click buttonStart", "click button", "click buttonTip");
        Assert.Contains("[buttonTip] \"0\"", screen);
        Assert.Contains("TipPanel: \"Hint for level 1.\" [buttonClose]", screen);
        screen = Do("click buttonClose", "click buttonTip");
        Assert.Contains("ShopPanel", screen);
        Assert.DoesNotContain("TipPanel", screen);
    }

    [Fact]
    public void ShopFreeItemAddsHintsAndCloses() {
        PlayerPrefs.SetInt("GAME_TIP_COUNT", 0);
        Start();
        Assert.Contains("ShopPanel: [buttonItem] \"Tip x1 free\" [buttonClose]", Do("click buttonStart", "click button", "click buttonTip"));
        Assert.Contains("[buttonTip] \"1\"", Do("click buttonItem"));
        Assert.Equal(1, PlayerPrefs.GetInt("GAME_TIP_COUNT", 0));
        Assert.DoesNotContain("ShopPanel", Do("click buttonClose"));
    }

    [Fact]
    public void TimerPausesWhileHintOrShopIsOpen() {
        PlayerPrefs.SetInt("GAME_TIP_COUNT", 1);
        Start();
        // Each 2-second wait with the hint or shop open leaves the bar full; time runs again only
        // after closing.
        Assert.Contains("timeBar 1.00", Do("click buttonStart", "click button", "click buttonTip", "wait 2"));
        Assert.Contains("timeBar 1.00", Do("click buttonClose", "click buttonTip", "wait 2"));
        Assert.DoesNotContain("timeBar 1.00", Do("click buttonClose", "wait 1"));
    }

    [Fact]
    public void FinishedVideoAddsOneHint() {
        Start();
        // Waiting 12 seconds fails the level, so the result panel's free-hint button can be
        // clicked; the ad result is not changed here, and the hint count rises from 2 to 3.
        string screen = Do("click buttonStart", "click button", "wait 12", "click buttonFreeTip");
        Assert.Contains("MessageTipUI: \"Tip + 1\"", screen);
        Assert.Equal(3, Game.TipCount);
        // The message is gone by 2.1 seconds.
        Assert.DoesNotContain("MessageTipUI", Do("wait 2.1"));
    }

    [Fact]
    public void SkippedVideoAddsNoHint() {
        Start();
        Singleton<UnityAdsSDK>.Instance.result = ShowResult.Skipped;
        Assert.Contains("\"Ads was skipped or play fail\"", Do("click buttonStart", "click button", "wait 12", "click buttonFreeTip"));
        Assert.Equal(2, Game.TipCount);
    }

    [Fact]
    public void InterstitialAfterLevelSixByChannel() {
        PlayerPrefs.SetInt("CurGameLevel", 6);
        Start(EChannelType.Normal);
        // On the Normal channel, winning level 6 shows a Gad interstitial and makes no Admob call.
        WinLevel(6);
        Assert.Contains("Gad: show interstitial", output.ToString());
        Assert.DoesNotContain("Admob", output.ToString());
        Start(EChannelType.GooglePlay);
        Do("click buttonStart", "click button 6");
        // On GooglePlay, opening level 6 loads one Admob interstitial, and winning it loads a
        // second one.
        Assert.Single(Regex.Matches(output.ToString(), "Admob: load interstitial"));
        Do("axis Horizontal 1", "wait 3");
        Assert.Equal(2, Regex.Matches(output.ToString(), "Admob: load interstitial").Count);
        Assert.DoesNotContain("Gad", output.ToString());
    }

    [Fact]
    public void NoInterstitialAfterOddLevelOrEvenLevelUpToFive() {
        PlayerPrefs.SetInt("CurGameLevel", 7);
        Start();
        WinLevel(7);
        // Level 7 is odd, so no interstitial follows it; the axis is still held from WinLevel, so
        // level 4 is won as well, and 4 is not above 5, so none follows it either.
        Do("click buttonMain 2", "click button 4", "wait 3");
        Assert.Contains("\"Level 4\"", Scene.Screen());
        Assert.DoesNotContain("Gad", output.ToString());
    }

    [Fact]
    public void SettingsResetAsksThenClearsProgressKeepingHintsAndQQByChannel() {
        PlayerPrefs.SetInt("CurGameLevel", 3);
        PlayerPrefs.SetInt("LEVEL_STAR_2", 2);
        PlayerPrefs.SetInt("GAME_TIP_COUNT", 5);
        Start();
        Assert.Contains("MessageBoxUI: \"是否删除游戏存档\" [buttonOk] \"删除\" [buttonCancel] \"取消\"", Do("click buttonInfo", "click buttonReset"));
        Assert.DoesNotContain("MessageBoxUI", Do("click buttonCancel"));
        Assert.Equal(3, Game.CurMaxLevelId);
        Assert.Equal(2, Game.GetLevelStar(2));
        // Confirming the reset sets the highest level back to 1 and the stars to 0, but keeps the
        // 5 hints.
        Do("click buttonReset", "click buttonOk", "click buttonQQ");
        Assert.Equal(1, PlayerPrefs.GetInt("CurGameLevel", 0));
        Assert.Equal(0, Game.GetLevelStar(2));
        Assert.Equal(5, Game.TipCount);
        Assert.Contains("open url " + UConst.QQ_GROUP_URL, output.ToString());
        Start(EChannelType.GooglePlay);
        // The GooglePlay channel hides the QQ button on both the settings and result panels.
        Assert.DoesNotContain("buttonQQ", Do("click buttonInfo"));
        Assert.False(Game.resultPanel.buttonQQ.gameObject.activeSelf);
    }

    [Fact]
    public void ProgressLastsAcrossRestart() {
        Start();
        WinLevel(1);
        // Spending one of the two starting hints leaves 1, and a rebuilt scene must read that back
        // along with the unlocked level and the stars.
        Do("click buttonTip");
        Start();
        Assert.Equal(2, Game.CurMaxLevelId);
        Assert.Equal(3, Game.GetLevelStar(1));
        Assert.Equal(1, Game.TipCount);
    }

    [Fact]
    public void StarsFollowShareOfTimeUsed() {
        Start();
        Do("click buttonStart", "click button");
        // Less than 4 seconds used gives 3 stars, from 4 up to just under 7 gives 2, and 7 or more
        // gives 1.
        foreach (var (time, star) in new[] { (3.9f, 3), (4f, 2), (6.9f, 2), (7f, 1) }) {
            Game.playPanel.CurTime = time;
            Assert.Equal(star, Game.playPanel.GetStar());
        }
    }

    [Fact]
    public void BestStarsKeptAndMaxLevelOnlyForwardUnlessForced() {
        Start();
        // A lower star count never replaces a higher one, and the highest level only rises unless
        // true is passed to force it.
        Game.SetLevelStar(1, 3);
        Game.SetLevelStar(1, 1);
        Assert.Equal(3, Game.GetLevelStar(1));
        Game.SetMaxLevel(5);
        Game.SetMaxLevel(3);
        Assert.Equal(5, Game.CurMaxLevelId);
        Game.SetMaxLevel(1, true);
        Assert.Equal(1, Game.CurMaxLevelId);
    }

    [Fact]
    public void NoNextAfterLastLevel() {
        PlayerPrefs.SetInt("CurGameLevel", 31);
        Start();
        // Level 31 is the last, so its result panel has no next button.
        Assert.Contains("ResultPanel: [buttonMain] [buttonFreeTip] [buttonQQ] \"Success!\" * * *", WinLevel(31));
    }

    [Fact]
    public void WinJustBeforeTimeOutStaysWin() {
        Start();
        // 7.9 seconds of waiting plus the time to reach the target still beats the time limit, but
        // more than 7 seconds used earns only one star.
        string screen = Do("click buttonStart", "click button", "wait 7.9", "axis Horizontal 1", "wait 3");
        Assert.Contains("\"Success!\" *\n", screen);
    }
}
