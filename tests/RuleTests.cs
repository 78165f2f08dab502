/*
 * Each test builds a Game from a throwaway story, starts GameMain and drives it with the player's
 * commands (frames, clicks, keys, prefs). It then checks the drawn lines, the saved files and
 * LoadScenarioScript's static counters and log arrays. Positions in the assertions are GUI pixels
 * of the 1280x720 design size that Game.Start sets, unless a test sets another. Tests share static
 * state, which is why Game turns off parallel runs and resets that state in its constructor.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules the window rests on: layout files, scenario forms and jumps, save data, read marks, the
/// log's bound, menus by keyboard, settings and the buttons' own paths.
/// </summary>
public class RuleTests
{
    [Fact]
    public void LayoutWithoutPoswindowOrSystemButtonKeepsTheDefaults()
    {
        using Game g = new Game("一");
        // With poswindow.txt gone, the window texture and the system buttons are expected at their
        // built-in places: the window at the bottom 200 pixels (520 = 720 - 200).
        File.Delete(Path.Combine(g.Dir, "system", "poswindow.txt"));
        string s = g.Start().Run("frames 5");
        Assert.Contains("texture mes_window 0,520 1280x200", s);
        Assert.Contains("button Sys_auto 1180,525 90x22", s);
        Assert.Contains("button Sys_log 0,0 90x22", s);
    }

    [Fact]
    public void ScenarioFormsRunInOrderSkipPutsTheBackgroundUpAndTheEndIsQuiet()
    {
        using Game g = new Game("*top", "【ゆきの】あ", "#voice v2", "い", "", "#wait 10", "#bg street", "う");
        // Holding LeftControl for 20 frames skips past "#bg street", so the background is expected
        // already set, with no fade texture left and chenge_bg_prosses back at 0.
        string s = g.Start().Run("frames 5", "hold LeftControl", "frames 20");
        Assert.Contains("sprite Background street", s);
        Assert.DoesNotContain("texture fade", s);
        Assert.Equal(0, Sprite2DBGImageScript.chenge_bg_prosses);
        g.Run("release LeftControl", "frames 30");
        // A log entry joins the speaker's name to the line ("ゆきの" + "あ"), and a line with no voice
        // records "empty" and a 0 flag.
        Assert.Equal(new[] { "ゆきのあ", "い", "う" }, LoadScenarioScript.logs.Take(LoadScenarioScript.log_num));
        Assert.Equal(new[] { "empty", "v2", "empty" }, LoadScenarioScript.log_voice.Take(LoadScenarioScript.log_num));
        Assert.Equal(new[] { 0, 1, 0 }, LoadScenarioScript.logs_vs.Take(LoadScenarioScript.log_num));
        Assert.Equal(8, LoadScenarioScript.ShowTextNum);
        // After the last line a click draws an empty message instead of failing.
        Assert.Equal(string.Empty, Game.Message(g.Run("click 640 300", "frames 5")));

        // A jump to a label that is not in the story leaves the counter where it was.
        LoadScenarioScript.SenarioJump("*none");
        Assert.Equal(8, LoadScenarioScript.ShowTextNum);
        LoadScenarioScript.SenarioJump("*top");
        Assert.Equal(0, LoadScenarioScript.ShowTextNum);
    }

    /// <summary>
    /// A save file holds five lines: counter, name, voice, text and background, with "empty" for a
    /// missing name or voice. The slot number is padded to two digits, so 7 gives "savedata07d".
    /// </summary>
    [Fact]
    public void SaveSlotRoundTripKeepsCounterNameVoiceTextAndBackground()
    {
        using Game g = new Game("#bg street", "#voice v3", "【こずえ】声つき", "地の文");
        g.Start().Run("frames 200");
        QSaveQLoadScript.instanse.SaveGameData(7);
        // Counter 2 is "【こずえ】声つき", the third story line after "#bg street" and "#voice v3".
        Assert.Equal(new[] { "2", "こずえ", "v3", "声つき", "street" }, File.ReadAllLines(g.Saved("savedata07d")));

        g.Run("click 640 300", "frames 10");
        QSaveQLoadScript.instanse.SaveGameData(8);
        Assert.Equal(new[] { "3", "empty", "empty", "地の文", "street" }, File.ReadAllLines(g.Saved("savedata08d")));

        // Loading slot 7 is expected to restore that line's text, name, voice and counter.
        QSaveQLoadScript.instanse.LoadPageLoad(7);
        QSaveQLoadScript.instanse.AgainGameData1();
        Assert.Equal(("声つき", "こずえ", "v3", 2), (QSaveQLoadScript.instanse.ReturnText(), QSaveQLoadScript.instanse.ReturnName(), QSaveQLoadScript.instanse.ReturnVoicename(), LoadScenarioScript.ShowTextNum));
    }

    [Fact]
    public void AJumpWhileAMenuIsOpenBringsBackTheQuestionAndTheMenu()
    {
        using Game g = new Game("どれにする？", "#select *a,りんご,*b,みかん", "*a", "りんごを選んだ。", "*b", "みかんを選んだ。");
        // A menu and its question are expected to come back after leaving to GameConfig and
        // loading GameMain again.
        g.Start().Run("frames 30", "click 640 300", "frames 10", "click 1225 584", "frames 60", "pref from GameConfig");
        Assert.Equal("どれにする？", Game.Message(g.Run("level GameMain", "frames 30")));
        string s = g.Run("move 640 400", "frames 30", "click 640 400", "frames 10");
        Assert.Contains("button \"みかん\" 370,270", s);
        Assert.Equal("どれにする？", Game.Message(s));
        // The point 640,280 lies inside the second choice's row, which starts at y 270.
        Assert.Equal("みかんを選んだ。", Game.Message(g.Run("click 640 280", "frames 60")));
    }

    [Fact]
    public void ComingBackKeepsTheVoiceOfTheLineForTheNextSave()
    {
        using Game g = new Game("前。", "#voice v001", "【こずえ】声つき。", "後。");
        g.Start().Run("frames 10", "click 640 300", "frames 10", "key S", "frames 60", "pref from SaveScene", "level GameMain");
        g.Run("frames 10", "key S", "frames 60");
        // Index 2 of the save file is the voice line, which is expected to survive the trip to
        // SaveScene and back.
        Assert.Equal("v001", File.ReadAllLines(g.Saved("savedata99d"))[2]);
    }

    [Fact]
    public void ChoicesReadInAnEarlierRunAreGrey()
    {
        using Game g = new Game("問い", "#select *a,あ,*b,い", "*a", "あの先", "*b", "いの先");
        g.Start().Run("frames 10", "click 100 100", "frames 5", "click 640 230", "frames 10", "key F1");
        // Clearing didread again, as Game's constructor does, makes the next load of GameMain
        // behave like a new run that has only the stored marks.
        LoadScenarioScript.didread = null;
        string s = g.Run("level GameMain", "frames 10", "click 100 100", "frames 5");
        // A choice already taken is tinted Color.gray (0.50) and one never taken stays white.
        Assert.Contains("button \"あ\" 370,220 540x30 color 0.50,0.50,0.50,1.00", s);
        Assert.Contains("button \"い\" 370,270 540x30 color 1.00,1.00,1.00,1.00", s);
    }

    [Fact]
    public void ReadOnlySkipStopsAtTheFirstLineNotReadBefore()
    {
        using Game g = new Game(Enumerable.Range(0, 30).Select(i => "行" + i).ToArray());
        Directory.CreateDirectory(g.Saved(string.Empty));
        File.WriteAllText(g.Saved("didread"), new string('1', 10));
        g.Start("NonReadSkip 1").Run("frames 5", "key K", "frames 30");
        Assert.Equal(10, LoadScenarioScript.ShowTextNum);
    }

    [Fact]
    public void LogKeepsTheLast1000Entries()
    {
        using Game g = new Game(Enumerable.Range(0, 1005).Select(i => "行" + i).ToArray());
        // The 1005 lines overflow the 1000-entry log by 5. The oldest five are expected to drop,
        // which leaves "行5" first and "行1004" last.
        g.Start().Run("frames 5", "hold LeftControl", "frames 1010", "release LeftControl");
        Assert.Equal(1000, LoadScenarioScript.log_num);
        Assert.Equal("行5", LoadScenarioScript.logs[0]);
        Assert.Equal("行1004", LoadScenarioScript.logs[999]);
    }

    [Fact]
    public void DownReachesTheLastRowOfEveryMenuUpAndEnterServeIt()
    {
        // Seven DownArrow presses exceed every row count tried, so the selection must stop on the
        // last row rather than wrap or run past it.
        foreach (int rows in new[] { 3, 4, 6 })
        {
            string[] labels = Enumerable.Range(1, rows).Select(i => "*r" + i).ToArray();
            string select = "#select " + string.Join(",", labels.Select(l => l + "," + l.Substring(1)));
            string[] story = new[] { "問い", select }.Concat(labels.SelectMany(l => new[] { l, l.Substring(1) + "の先" })).ToArray();
            using Game g = new Game(story);
            g.Start().Run("frames 10", "click 100 100", "frames 5");
            g.Run(Enumerable.Repeat("key DownArrow", 7).ToArray());
            // With six rows, Up and then Down must land on the last row again.
            if (rows == 6) { g.Run("key UpArrow", "key DownArrow"); }
            Assert.Equal("r" + rows + "の先", Game.Message(g.Run("key Return", "frames 10")));
        }
    }

    [Fact]
    public void PictureMenuClickGoesOnAtThePicturesLabel()
    {
        // Seven choices are expected to bring up the picture menu, drawn over the full-screen c_sb
        // texture.
        string select = "#select " + string.Join(",", Enumerable.Range(1, 7).Select(i => "*p" + i + ",P" + i));
        using Game g = new Game(new[] { "問い", select }.Concat(Enumerable.Range(1, 7).SelectMany(i => new[] { "*p" + i, "p" + i + "の先" })).ToArray());
        string s = g.Start().Run("frames 10", "click 100 600", "frames 5");
        Assert.Contains("texture c_sb 0,0 1280x720", s);
        Assert.Contains("button c_kozue 668,30 220x250", s);
        // The point 700,100 falls inside c_kozue's 668,30 220x250 rectangle under Rect.Contains,
        // which is the second picture, so the story goes on at *p2.
        Assert.Equal("p2の先", Game.Message(g.Run("click 700 100", "frames 10")));
    }

    [Fact]
    public void KTakesTheTextOfTheLineItMovesTo()
    {
        using Game g = new Game("一", "二", "三", "四");
        g.Start().Run("frames 10", "hold K");
        // The window's text is private, so it is read by reflection and compared with what
        // LoadScenarioScript reports for the line reached.
        FieldInfo text = typeof(CreateMessageWindowGUIScript).GetField("text", BindingFlags.NonPublic | BindingFlags.Instance);
        Assert.Equal("二", LoadScenarioScript.GetShowText());
        Assert.Equal("二", text.GetValue(Game.Window));
    }

    [Fact]
    public void SettingsSetTypingAndAutoSpeedNameColourAndVoiceBehaviour()
    {
        int[] typed = new[] { "1", "3", "4" }.Select(speed =>
        {
            using Game t = new Game("一二三四五六七八九十");
            // The message length after six frames measures typing speed: a larger WordSpeed value
            // must show more characters.
            return Game.Message(t.Start("WordSpeed " + speed).Run("frames 6")).Length;
        }).ToArray();
        Assert.True(typed[0] < typed[1] && typed[1] < typed[2]);

        using Game g = new Game("#voice v1", "【ゆきの】一", "二");
        string s = g.Start("AutoSpeed 4", "MessegeColor 0", "VoiceOffChangePage 1", "VoiceBGMDown 1").Run("frames 10");
        Assert.Contains("label \"一\" color 1.00,1.00,1.00,1.00", s);
        Assert.Contains("sound BGM - volume 1.00", s);
        s = g.Run("key A", "frames 70");
        Assert.Equal("二", Game.Message(s));
        Assert.Contains("sound Voice voice/v1 volume 1.00 playing", s);
    }

    [Fact]
    public void FullscreenFor4To3PutsBarsLeftAndRight()
    {
        using Game g = new Game("一");
        string s = g.Start("prj_sizex 1024", "prj_sizey 768", "prj_size 2").Run("frames 5", "fullscreen 1", "frames 6");
        Assert.Equal((1228, 768), (Screen.width, Screen.height));
        Assert.Contains("texture - 1125.6,0 1228x768", s);
        Assert.Contains("texture - -1125.6,0 1228x768", s);
        Assert.Contains("texture mes_window -25.6,568 1280x200", s);
    }

    [Fact]
    public void AutoSkipAndQuickButtonsDoWhatTheirKeysDo()
    {
        using Game g = new Game(Enumerable.Range(0, 80).Select(i => "行" + i).ToArray());
        g.Start().Run("frames 10", "click 1190 631", "frames 60");
        // Output prints each level asked for, so a second "level" line after GameMain would mean
        // the button left the scene. Carriage returns are removed so the check also holds with
        // Windows line ends.
        Assert.DoesNotContain("level GameMain\nlevel", g.Output.Replace("\r", string.Empty));

        g.Run("click 1190 607");
        Assert.True(File.Exists(g.Saved("savedata00d")));
        Assert.Contains("Sys_auto_on 1180,525", g.Run("frames 70", "click 1190 535"));
        Assert.True(Game.Window.AutoModeSwitch);

        int before = LoadScenarioScript.ShowTextNum;
        g.Run("frames 70", "key A", "frames 10", "click 1190 559", "frames 10");
        // More than eight lines must have passed, which a plain click-per-line pace could not
        // reach in these frames.
        Assert.True(LoadScenarioScript.ShowTextNum > before + 8);
        g.Run("click 640 300", "frames 70", "click 1190 631", "frames 60");
        Assert.EndsWith("level GameMain", g.Output.Trim());
        Assert.Equal("行0", Game.Message(g.Run("frames 1")));
    }
}
