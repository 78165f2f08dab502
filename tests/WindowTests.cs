/*
 * Drives the message window through a test host that starts the scene with given story lines and
 * settings, feeds it scripted input, and returns a text dump of the drawn textures, labels,
 * buttons and sounds for the assertions to search. Each test builds its own Game in a using block,
 * calls Start once, then calls Run as often as it needs. Each Run's dump holds only what that call
 * drew, while Output gathers the level requests across the whole game. Message pulls the shown
 * message text out of a dump. Progress is also read from static fields on the scenario, background
 * and backlog scripts, right after the Run that changed them.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// One test for each thing the message window does for the player, run as the scene runs it.
/// </summary>
public class WindowTests
{
    /// <summary>
    /// Positions are in the 1280x720 design space. The message window fills the bottom 200 pixels
    /// from y 520, and the name plate sits 48 pixels above it at 472. The side buttons stand in a
    /// column at x 1180 from 525 down to 669, with the log button alone on the left.
    /// </summary>
    [Fact]
    public void StartFromTitleLaysOutWindowAndTypesFirstMessage()
    {
        using Game g = new Game();
        string s = g.Start("from GameTitle").Run("frames 120");
        Assert.Contains("texture mes_window 0,520 1280x200", s);
        // The first message is drawn in the same colour the name plate test gives its named
        // speaker.
        Assert.Contains("label \"おはよう。今日はいい天気だね。\" color 1.00,0.78,0.86,1.00", s);
        Assert.Contains("texture name_window 0,472 240x48", s);
        Assert.Contains("button Sys_auto 1180,525 90x22", s);
        Assert.Contains("button Sys_load 1180,669 90x22", s);
        Assert.Contains("button Sys_log 20,530 90x22", s);
    }

    [Fact]
    public void ReadOnShowsTypingLineWholeThenGoesOnOverEmptyLines()
    {
        using Game g = new Game("とても長い一行目のテキストです", "", "二行目", "三行目", "四行目");
        // Six frames are too few to type the long first line, so the message is still partial, and
        // the first click completes it rather than going on.
        string s = g.Start().Run("frames 6");
        Assert.NotEqual("とても長い一行目のテキストです", Game.Message(s));
        Assert.Equal("とても長い一行目のテキストです", Game.Message(g.Run("click 640 300")));
        // The empty second entry is passed over, so one click after the completed first line lands
        // on the third story entry.
        Assert.Equal("二行目", Game.Message(g.Run("frames 2", "click 640 300", "frames 20")));
        // Return and a wheel step down each go on like a click.
        Assert.Equal("三行目", Game.Message(g.Run("key Return", "frames 20")));
        Assert.Equal("四行目", Game.Message(g.Run("wheel -1", "frames 20")));
    }

    /// <summary>
    /// Text in 【】 at the start of a line is cut from the message and shown on the plate. A name
    /// with its own colour tints both plate and message, narration without brackets is white with
    /// no plate drawn, and another name gets the green colour.
    /// </summary>
    [Fact]
    public void NamePlateTakesSpeakerColourOrOtherColourAndHidesForNarration()
    {
        using Game g = new Game("【ゆきの】やあ", "地の文", "【謎の人】だれ");
        string s = g.Start().Run("frames 20");
        Assert.Contains("label \"やあ\" color 1.00,0.78,0.86,1.00", s);
        Assert.Contains("label \"ゆきの\" color 1.00,0.78,0.86,1.00", s);
        s = g.Run("click 640 300", "frames 20");
        Assert.Contains("label \"地の文\" color 1.00,1.00,1.00,1.00", s);
        Assert.DoesNotContain("name_window", s);
        s = g.Run("click 640 300", "frames 20");
        Assert.Contains("label \"謎の人\" color 0.78,1.00,0.78,1.00", s);
    }

    /// <summary>
    /// Three inputs hide the window: Space, a right click, and a click at 1265,505 just above the
    /// window's top edge. A click or Return while it is hidden only brings it back and leaves the
    /// same line showing.
    /// </summary>
    [Fact]
    public void HideWindowAndBringItBackWithoutGoingOn()
    {
        using Game g = new Game("一行目", "二行目");
        g.Start().Run("frames 20");
        Assert.DoesNotContain("mes_window", g.Run("key Space"));
        Assert.Equal("一行目", Game.Message(g.Run("click 640 300", "frames 2")));
        Assert.DoesNotContain("mes_window", g.Run("rclick 640 300"));
        Assert.Equal("一行目", Game.Message(g.Run("key Return", "frames 2")));
        Assert.DoesNotContain("mes_window", g.Run("click 1265 505", "frames 1"));
    }

    /// <summary>
    /// Key A toggles auto, and the auto button swaps to its on texture. Auto has not gone on at
    /// frame 120 but has by frame 160. Once it is off again, 200 frames pass with no change.
    /// </summary>
    [Fact]
    public void AutoGoesOnEveryFourByAutoSpeedSecondsUntilTurnedOff()
    {
        using Game g = new Game("一行目", "二行目", "三行目");
        Assert.Contains("Sys_auto_on 1180,525", g.Start().Run("frames 20", "key A"));
        Assert.Equal("一行目", Game.Message(g.Run("frames 100")));
        Assert.Equal("二行目", Game.Message(g.Run("frames 40")));
        Assert.Contains("Sys_auto 1180,525", g.Run("key A"));
        Assert.Equal("二行目", Game.Message(g.Run("frames 200")));
    }

    /// <summary>
    /// Ten frames holding LeftControl must end with the shown index between 8 and 14. K then skips
    /// with no key held until a click, which stops on the line reached and stays there through 30
    /// more frames. The backlog must hold every story line from 0 through the stopped one.
    /// </summary>
    [Fact]
    public void CtrlRunsThroughAndKSkipsUntilAClick()
    {
        // Numbered lines make the message equal to "行" plus ShowTextNum, so the stopped index can
        // be checked against the text.
        string[] story = Enumerable.Range(0, 80).Select(i => "行" + i).ToArray();
        using Game g = new Game(story);
        g.Start().Run("frames 10", "hold LeftControl", "frames 10", "release LeftControl", "frames 10");
        int afterCtrl = LoadScenarioScript.ShowTextNum;
        Assert.InRange(afterCtrl, 8, 14);

        g.Run("key K", "frames 5");
        string s = g.Run("click 640 300", "frames 30");
        int stopped = LoadScenarioScript.ShowTextNum;
        Assert.True(stopped > afterCtrl + 5);
        Assert.Equal("行" + stopped, Game.Message(s));
        g.Run("frames 30");
        Assert.Equal(stopped, LoadScenarioScript.ShowTextNum);
        Assert.Equal(story.Take(stopped + 1), LoadScenarioScript.logs.Take(LoadScenarioScript.log_num));
    }

    /// <summary>
    /// The choice line lists label and caption pairs. Each caption becomes a 540x30 row at x
    /// (1280-540)/2 = 370, with rows 50 pixels apart from y 220. The pointer at y 280 falls in the
    /// second row (270 to 300), which turns red while the first stays white. Clicking it jumps to
    /// *b, so the line after that label shows.
    /// </summary>
    [Fact]
    public void ChoiceHoverTurnsRowRedAndClickGoesOnAtItsLabel()
    {
        using Game g = new Game("問い", "#select *a,左,*b,右", "*a", "左の先", "*b", "右の先");
        string s = g.Start().Run("frames 10", "click 640 300", "frames 5", "move 640 280", "frames 1");
        Assert.Equal("問い", Game.Message(s));
        Assert.Contains("button \"左\" 370,220 540x30 color 1.00,1.00,1.00,1.00", s);
        Assert.Contains("button \"右\" 370,270 540x30 color 1.00,0.00,0.00,1.00", s);
        Assert.Equal("右の先", Game.Message(g.Run("click 640 280", "frames 10")));
    }

    [Fact]
    public void WaitBlanksTheMessageForItsTimeAndAClickCutsItShort()
    {
        using Game g = new Game("前", "#wait 1000", "後", "#wait 5000", "最後");
        g.Start().Run("frames 10");
        // After the click past the first line, 40 frames are still inside the 1000 wait with the
        // message blank, and 30 more bring the next line.
        Assert.Equal(string.Empty, Game.Message(g.Run("click 640 300", "frames 40")));
        Assert.Equal("後", Game.Message(g.Run("frames 30")));
        // The 5000 wait is still running after 10 frames, and a click ends it at once.
        Assert.Equal(string.Empty, Game.Message(g.Run("click 640 300", "frames 10")));
        Assert.Equal("最後", Game.Message(g.Run("click 640 300", "frames 5")));
    }

    [Fact]
    public void BackgroundChangeFadesToBlackHoldsTheWindowAndFadesIn()
    {
        using Game g = new Game("前", "#bg street", "後の行です");
        string s = g.Start().Run("frames 10", "click 640 300", "frames 30");
        // While chenge_bg_prosses is 1, the window is hidden and a full-screen black fade with
        // alpha starting 0. is drawn.
        Assert.Equal(1, Sprite2DBGImageScript.chenge_bg_prosses);
        Assert.DoesNotContain("mes_window", s);
        Assert.Contains("texture fade 0,0 1280x720 color 0.00,0.00,0.00,0.", s);

        // After 130 more frames chenge_bg_prosses is back to 0, the Background sprite shows the
        // new image and the next line is shown.
        s = g.Run("frames 130");
        Assert.Equal(0, Sprite2DBGImageScript.chenge_bg_prosses);
        Assert.Contains("sprite Background street", s);
        Assert.Equal("後の行です", Game.Message(s));
        // The panel is reset at the first line end only, so this fade-in runs its full time.
        Assert.Contains("texture fade 0,0 1280x720 color 0.00,0.00,0.00,0.", s);
    }

    /// <summary>
    /// A voice line sets the clip for the line after it. While the clip plays, BGM is held at half
    /// volume. After the click the voice is no longer playing and BGM is back at 1.00. A click at
    /// 30,560 starts the same clip again.
    /// </summary>
    [Fact]
    public void VoicePlaysWithItsLineDucksBgmStopsOnAndRepeats()
    {
        using Game g = new Game("#voice v1", "声の行", "次の行");
        string s = g.Start().Run("frames 20");
        Assert.Contains("sound Voice voice/v1 volume 1.00 playing", s);
        Assert.Contains("sound BGM - volume 0.50", s);
        s = g.Run("click 640 300", "frames 5");
        // Carriage returns are stripped so the newline right after the volume proves that
        // "playing" is absent.
        Assert.Contains("sound Voice voice/v1 volume 1.00\n", s.Replace("\r", string.Empty));
        Assert.Contains("sound BGM - volume 1.00", s);
        Assert.Contains("sound Voice voice/v1 volume 1.00 playing", g.Run("click 30 560", "frames 1"));
    }

    /// <summary>
    /// F2 with no quick save does nothing, and the level is not loaded a second time. After F1
    /// writes slot 00 and the story moves on two lines, F2 reloads GameMain at the saved first line
    /// with its plate. The backlog is rebuilt to one entry, the speaker name joined to the text,
    /// and a click goes on to the next line.
    /// </summary>
    [Fact]
    public void QuickSaveAndQuickLoadBackAtTheSavedLine()
    {
        using Game g = new Game("【ゆきの】一", "二", "三", "四");
        g.Start().Run("frames 10", "key F2", "frames 60");
        Assert.DoesNotContain("level GameMain\nlevel", g.Output.Replace("\r", string.Empty));

        g.Run("key F1");
        Assert.True(File.Exists(g.Saved("savedata00d")));
        string s = g.Run("click 640 300", "frames 10", "click 640 300", "frames 10", "key F2", "frames 60");
        Assert.Contains("level GameMain\nlevel GameMain", g.Output.Replace("\r", string.Empty));
        Assert.Equal("一", Game.Message(s));
        Assert.Contains("label \"ゆきの\"", s);
        Assert.Equal(new[] { "ゆきの一" }, LoadScenarioScript.logs.Take(LoadScenarioScript.log_num));
        Assert.Equal("二", Game.Message(g.Run("click 640 300", "frames 10")));
    }

    /// <summary>
    /// Each of the six inputs, three keys and three side buttons, first writes slot 99 with the
    /// backlog and a thumbnail, then fades out. Return during the fade draws a full-screen texture.
    /// After 40 more frames, the last level asked for is the matching scene.
    /// </summary>
    [Fact]
    public void SaveLoadAndConfigSaveSlot99FadeOutAndAskForTheirScene()
    {
        string[][] jumps = new string[][]
        {
            new string[] { "key S", "SaveScene" }, new string[] { "key L", "LoadScene" }, new string[] { "key C", "GameConfig" },
            new string[] { "click 1190 655", "SaveScene" }, new string[] { "click 1190 679", "LoadScene" }, new string[] { "click 1190 583", "GameConfig" },
        };
        // Each pass uses a fresh Game, disposed at the end of the loop body, so saves and output
        // do not carry over.
        foreach (string[] jump in jumps)
        {
            using Game g = new Game("【ゆきの】一", "二");
            g.Start().Run("frames 10", jump[0]);
            Assert.True(File.Exists(g.Saved("savedata99d")) && File.Exists(g.Saved("backlog")) && File.Exists(g.Saved("thumbnail99.png")));
            Assert.Contains("texture fade", g.Run("frames 25"));
            Assert.Contains("texture - 0,0 1280x720", g.Run("key Return"));
            g.Run("frames 40");
            Assert.EndsWith("level " + jump[1], g.Output.Trim());
        }
    }

    /// <summary>
    /// The "from" preference decides how GameMain resumes. From SaveScene the saved line, plate and
    /// whole backlog come back. From LoadScene with base LoadGame the backlog holds only the loaded
    /// line. From GameMap the line shows again and is added once more to the backlog, this time
    /// without its speaker name.
    /// </summary>
    [Fact]
    public void ComingBackRestoresLinePlateAndBacklog()
    {
        using Game g = new Game("【ゆきの】一", "二", "【こずえ】三", "四");
        g.Start().Run("frames 10", "click 640 300", "frames 10", "click 640 300", "frames 10", "key S", "frames 60");
        string s = g.Run("pref from SaveScene", "level GameMain", "frames 2");
        Assert.Equal("三", Game.Message(s));
        Assert.Contains("label \"こずえ\"", s);
        Assert.Equal(new[] { "ゆきの一", "二", "こずえ三" }, LoadScenarioScript.logs.Take(LoadScenarioScript.log_num));

        g.Run("frames 10", "key L", "frames 60", "pref from LoadScene", "pref base LoadGame", "level GameMain", "frames 2");
        Assert.Equal(new[] { "こずえ三" }, LoadScenarioScript.logs.Take(LoadScenarioScript.log_num));

        s = g.Run("frames 10", "key S", "frames 60", "pref from GameMap", "level GameMain", "frames 2");
        Assert.Equal("三", Game.Message(s));
        Assert.Equal(new[] { "こずえ三", "三" }, LoadScenarioScript.logs.Take(LoadScenarioScript.log_num));
    }

    /// <summary>
    /// jumptarget starts play at the label, skipping the line before it. In this mode the quick
    /// save and load buttons are drawn as their N textures, no save input writes a file, and no
    /// level beyond the first GameMain is asked for.
    /// </summary>
    [Fact]
    public void SceneReplayStartsAtTheLabelWithSavesOff()
    {
        using Game g = new Game("序", "*scene", "場面の行");
        string s = g.Start("jumptarget *scene", "from SceneMode").Run("frames 20");
        Assert.Equal("場面の行", Game.Message(s));
        Assert.Contains("texture Sys_qsaveN 1180,597", s);
        Assert.Contains("texture Sys_loadN 1180,669", s);
        g.Run("key F1", "key F2", "key S", "key L", "click 1190 655", "frames 60");
        Assert.Empty(Directory.GetFiles(g.Saved(string.Empty)));
        Assert.Equal("level GameMain", g.Output.Trim());
    }

    /// <summary>
    /// After a Ctrl run, the backlog shows its newest eight entries, from last-7 to last. One wheel
    /// step up brings in last-8, and a step down hides it again. A click and Return while it is
    /// open do not move the story, and a right click closes it.
    /// </summary>
    [Fact]
    public void BacklogShowsLatestEntriesScrollsAndClosesHoldingInput()
    {
        using Game g = new Game(Enumerable.Range(0, 80).Select(i => "行" + i).ToArray());
        g.Start().Run("frames 5", "hold LeftControl", "frames 20", "release LeftControl", "frames 10");
        // log_num counts stored entries, so the newest sits at log_num - 1.
        int last = LoadScenarioScript.log_num - 1;
        string s = g.Run("click 30 540", "frames 2");
        Assert.True(CreateScrollViewGUIScript.show_flag);
        Assert.Contains("label \"行" + (last - 7) + "\"", s);
        Assert.DoesNotContain("label \"行" + (last - 8) + "\"", s);
        Assert.Contains("label \"行" + (last - 8) + "\"", g.Run("wheel 1"));
        Assert.DoesNotContain("label \"行" + (last - 8) + "\"", g.Run("wheel -1"));

        g.Run("click 640 300", "key Return", "frames 5");
        Assert.Equal(last, LoadScenarioScript.ShowTextNum);
        g.Run("rclick 640 300");
        Assert.False(CreateScrollViewGUIScript.show_flag);
    }

    /// <summary>
    /// While the title dialog is up, a click elsewhere does not go on. The button at 740,380 closes
    /// it and gives input back. The one at 540,380 leads, after 40 frames, to GameTitle being the
    /// last level asked for.
    /// </summary>
    [Fact]
    public void EscapeDialogNoGivesInputBackYesAsksForTheTitle()
    {
        using Game g = new Game("一", "二");
        Assert.Contains("label \"タイトルに戻りますか？\"", g.Start().Run("frames 10", "key Escape"));
        g.Run("click 640 300");
        Assert.Equal(0, LoadScenarioScript.ShowTextNum);
        Assert.DoesNotContain("タイトル", g.Run("click 740 380", "frames 10"));
        Assert.Equal("二", Game.Message(g.Run("click 640 300", "frames 5")));
        g.Run("key Escape", "click 540 380", "frames 40");
        Assert.EndsWith("level GameTitle", g.Output.Trim());
    }

    /// <summary>
    /// Fullscreen at 1280x800 keeps the 1280x720 layout shifted down by (800-720)/2 = 40, so the
    /// window moves from 520 to 560 and the buttons from 525 to 565. The 800-high bars at y -760
    /// and 760 each leave a 40-pixel strip above and below.
    /// </summary>
    [Fact]
    public void FullscreenFitsWithBarsAndWindowGoesBackToDesignSize()
    {
        using Game g = new Game("一");
        string s = g.Start().Run("frames 5", "fullscreen 1", "frames 6");
        Assert.Equal((1280, 800, true), (Screen.width, Screen.height, Screen.fullScreen));
        Assert.Contains("texture mes_window 0,560 1280x200", s);
        Assert.Contains("button Sys_auto 1180,565 90x22", s);
        Assert.Contains("texture - 0,-760 1280x800", s);
        Assert.Contains("texture - 0,760 1280x800", s);

        s = g.Run("fullscreen 0", "frames 6");
        Assert.Equal((1280, 720, false), (Screen.width, Screen.height, Screen.fullScreen));
        Assert.Contains("texture mes_window 0,520 1280x200", s);
        // A window set to 800x600 is forced back to 1280x720 on the next frame.
        Screen.SetResolution(800, 600, false);
        g.Run("frames 1");
        Assert.Equal((1280, 720), (Screen.width, Screen.height));
    }

    /// <summary>
    /// Hovering the auto button swaps it to its on texture, draws the w_auto caption above it at
    /// 1170,480 and plays the over sound on the SE source.
    /// </summary>
    [Fact]
    public void HoverShowsOnTextureCaptionAndSound()
    {
        using Game g = new Game("一");
        string s = g.Start().Run("frames 5", "move 1190 530", "frames 1");
        Assert.Contains("button Sys_auto_on 1180,525 90x22", s);
        Assert.Contains("texture w_auto 1170,480 100x24", s);
        Assert.Contains("sound SE se/sys_over volume 1.00 playing", s);
    }

    /// <summary>
    /// Settings set the BGM, SE and Voice volumes on the very first frame.
    /// </summary>
    [Fact]
    public void VolumesFromSettingsOnTheFirstFrame()
    {
        using Game g = new Game("一");
        string s = g.Start("BGMvol 0.3", "SEvol 0.4", "CVvol 0.5").Run("frames 1");
        Assert.Contains("sound BGM - volume 0.30", s);
        Assert.Contains("sound SE - volume 0.40", s);
        Assert.Contains("sound Voice - volume 0.50", s);
    }

    /// <summary>
    /// poswindow.txt places the window and the auto, log and repeat buttons, then SystemButton.txt
    /// sets single axes. auto_x = 600 replaces the 500, but auto_y = 0 leaves y at 300. skip_x =
    /// 700 keeps the skip y of 549. ExSet01 3 picks the mes_window30 skin.
    /// </summary>
    [Fact]
    public void LayoutFilesPlaceWindowsAndButtonsAndExSet01PicksTheSkin()
    {
        using Game g = new Game("一");
        File.WriteAllLines(Path.Combine(g.Dir, "system", "poswindow.txt"), new[] { "MesWin = 10 400", "Auto = 500 300", "Log = 30 40", "Repeat = 30 70" });
        File.WriteAllLines(Path.Combine(g.Dir, "system", "SystemButton.txt"), new[] { "auto_x = 600", "auto_y = 0", "skip_x = 700" });
        string s = g.Start("ExSet01 3").Run("frames 5");
        Assert.Contains("texture mes_window30 10,400 1280x200", s);
        Assert.Contains("button Sys_auto 600,300 90x22", s);
        Assert.Contains("button Sys_skip 700,549 90x22", s);
        Assert.Contains("button Sys_log 30,40 90x22", s);
        Assert.Contains("button Sys_repeat 30,70 90x22", s);
    }

    /// <summary>
    /// Public members are called straight on the window. LoadScenario shows text with [r] as a line
    /// break. stopscenario holds the story against clicks until ResetStop. callbk and BKout add and
    /// remove a full-screen texture. changBGtoResetMassage clears the message and ShowName fills
    /// the plate.
    /// </summary>
    [Fact]
    public void CallsFromOtherScripts()
    {
        using Game g = new Game("一", "二", "三", "四");
        g.Start().Run("frames 10");
        CreateMessageWindowGUIScript w = Game.Window;

        w.LoadScenario("上[r]下");
        Assert.Equal("上\n下", Game.Message(g.Run("frames 1")));
        w.stopscenario();
        g.Run("click 640 300", "frames 3");
        Assert.Equal(0, LoadScenarioScript.ShowTextNum);
        w.ResetStop();
        g.Run("frames 3", "click 640 300", "frames 3");
        Assert.Equal(1, LoadScenarioScript.ShowTextNum);

        w.callbk();
        Assert.Contains("texture - 0,0 1280x720", g.Run("frames 1"));
        w.BKout();
        Assert.DoesNotContain("texture - 0,0 1280x720", g.Run("frames 1"));
        w.changBGtoResetMassage();
        w.ShowName("ゆきの");
        string s = g.Run("frames 1");
        Assert.Equal(string.Empty, Game.Message(s));
        Assert.Contains("label \"ゆきの\" color 1.00,0.78,0.86,1.00", s);

        // WaitTime blanks the message and goes on by itself: with 500, the index is still 1 after
        // 20 frames and 2 after 40.
        w.WaitTime("500");
        Assert.Equal(string.Empty, Game.Message(g.Run("frames 20")));
        Assert.Equal(1, LoadScenarioScript.ShowTextNum);
        g.Run("frames 20");
        Assert.Equal(2, LoadScenarioScript.ShowTextNum);

        // The choice array is one leading value followed by label and caption pairs, padded with
        // empty strings to 100 entries. The second caption gets the row at y 270.
        w.Callselectdialog(new[] { "5", "*x", "エックス", "*y", "ワイ" }.Concat(Enumerable.Repeat(string.Empty, 95)).ToArray());
        Assert.Contains("button \"ワイ\" 370,270", g.Run("frames 1"));
        w.wait_select = false;
        w.DialogSwitch = true;
        // wait_select is cleared by hand first, then DiaReset must clear DialogSwitch.
        w.DiaReset();
        Assert.False(w.DialogSwitch);
        w.Screenshotcap();
        Assert.True(File.Exists(g.Saved("thumbnail99.png")));

        // After TutoWaitsw, a click leaves the window undrawn while the index moves to 3.
        w.TutoWaitsw();
        s = g.Run("frames 5", "click 640 300");
        Assert.DoesNotContain("mes_window", s);
        Assert.Equal(3, LoadScenarioScript.ShowTextNum);
    }
}
