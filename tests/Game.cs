using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One start of the game for a test, as the Player starts it: a temporary copy of GameMaterial
/// (FileLoad.MaterialName points at it, so no run writes into the repo) with the story given, the
/// game's static state as a new run has it, and the Player's scene fed with the Player's commands.
/// </summary>
public sealed class Game : IDisposable
{
    readonly StringWriter output = new StringWriter();
    readonly ScenePlayer player;
    public readonly string Dir = Path.Combine(Path.GetTempPath(), "mw" + Guid.NewGuid().ToString("N"));

    public Game(params string[] story)
    {
        DirectoryInfo repo = new DirectoryInfo(AppContext.BaseDirectory);
        while (!Directory.Exists(Path.Combine(repo.FullName, "GameMaterial"))) { repo = repo.Parent; }
        string material = Path.Combine(repo.FullName, "GameMaterial");
        foreach (string file in Directory.GetFiles(material, "*", SearchOption.AllDirectories).Where(f => !f.Contains("savedata")))
        {
            string copy = Path.Combine(Dir, Path.GetRelativePath(material, file));
            Directory.CreateDirectory(Path.GetDirectoryName(copy));
            File.Copy(file, copy);
        }
        if (story.Length > 0) { File.WriteAllLines(Path.Combine(Dir, "scenario", "main.txt"), story); }

        FileLoad.MaterialName = Dir;
        LoadScenarioScript.resetlog();
        LoadScenarioScript.didread = null;
        Sprite2DBGImageScript.chenge_bg_prosses = 0;
        CreateScrollViewGUIScript.show_flag = false;
        player = new ScenePlayer(output);
    }

    /// <summary>
    /// Loads GameMain with the design size 1280x720 (16:9) and the prefs given ("KEY VALUE").
    /// </summary>
    public Game Start(params string[] prefs)
    {
        Run("pref prj_sizex 1280", "pref prj_sizey 720", "pref prj_size 1");
        Run(prefs.Select(p => "pref " + p).ToArray());
        Run("level GameMain");
        return this;
    }

    /// <summary>
    /// Runs the commands and returns what the last frame drew; a script's error fails the test.
    /// </summary>
    public string Run(params string[] commands)
    {
        foreach (string command in commands) { player.Command(command); }
        Assert.DoesNotContain("error:", output.ToString());
        return player.Show();
    }

    /// <summary>
    /// What the player printed, such as the levels asked for.
    /// </summary>
    public string Output
    {
        get { return output.ToString(); }
    }

    public string Saved(string name)
    {
        return Path.Combine(Dir, "savedata", name);
    }

    /// <summary>
    /// The message as drawn: the first label of the frame.
    /// </summary>
    public static string Message(string shown)
    {
        return Regex.Match(shown, "label \"([^\"]*)\"").Groups[1].Value;
    }

    public static CreateMessageWindowGUIScript Window
    {
        get { return CreateMessageWindowGUIScript.instanse; }
    }

    public void Dispose()
    {
        FileLoad.MaterialName = "GameMaterial";
        Directory.Delete(Dir, true);
    }
}
