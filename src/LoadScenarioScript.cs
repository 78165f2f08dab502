using UnityEngine;
using System.IO;

/// <summary>
/// The story: the lines of the scenario file, run one a step for the message window, with the read
/// marks and the backlog. It is all static, so it lives on across loads of GameMain.
/// </summary>
public class LoadScenarioScript : MonoBehaviour
{
    public static string[] Scenario;
    /// <summary>
    /// Line now run: -1 before the first line, Scenario.Length past the last.
    /// </summary>
    public static int ShowTextNum;
    /// <summary>
    /// 1 for each line passed before.
    /// </summary>
    public static int[] didread;
    /// <summary>
    /// Voice of the message line now shown, "empty" when it has none.
    /// </summary>
    public static string linevoice = "empty";
    /// <summary>
    /// Voice named by "#voice", kept for the next message line.
    /// </summary>
    static string nextvoice = "empty";

    /// <summary>
    /// The backlog: text, voice and voice mark (1 with a voice) of the last 1000 messages shown.
    /// </summary>
    public static string[] logs = new string[1000];
    public static string[] log_voice = new string[1000];
    public static int[] logs_vs = new int[1000];
    public static int log_num;

    void Awake()
    {
        Scenario = File.ReadAllLines(FileLoad.Filepathinfo("scenario", "main").FullName);
        if (didread == null || didread.Length != Scenario.Length) { didread = new int[Scenario.Length]; }
        ShowTextNum = -1;
        linevoice = "empty";
        nextvoice = "empty";

        // Scene replay starts at the label that the scene mode chose.
        if (PlayerPrefs.GetString("jumptarget") != string.Empty) { SenarioJump(PlayerPrefs.GetString("jumptarget")); }
    }

    /// <summary>
    /// Moves one line on, never past the end, and runs it: "*label" is a jump target, "#wait MS",
    /// "#voice NAME", "#bg NAME" and "#select" are commands, and any other line with text is a
    /// message, "【name】text" with a name plate.
    /// </summary>
    public static void ShowTextNumPlus()
    {
        if (ShowTextNum < Scenario.Length) { ShowTextNum++; }
        if (ShowTextNum == Scenario.Length) { return; }

        // A line not read before stops the skip of read text; a line read before lets it run on.
        if (didread[ShowTextNum] == 0)
        {
            didread[ShowTextNum] = 1;
            CreateMessageWindowGUIScript.instanse.didc = 0;
        }
        else { CreateMessageWindowGUIScript.instanse.didc = 1; }

        string line = Scenario[ShowTextNum];
        string text = GetShowText();
        if (line.StartsWith("#wait ")) { CreateMessageWindowGUIScript.instanse.WaitTime(line.Substring(6)); }
        else if (line.StartsWith("#voice ")) { nextvoice = line.Substring(7); }
        else if (line.StartsWith("#bg ")) { Sprite2DBGImageScript.instanse.ChengeBGStart(line.Substring(4)); }
        else if (line.StartsWith("#select ")) { Select(line.Substring(8).Split(',')); }
        else if (text != string.Empty)
        {
            // The text is the whole line unless a 【name】 stands before it.
            string name = string.Empty;
            if (text != line)
            {
                name = line.Substring(1, line.IndexOf("】") - 1);
                CreateMessageWindowGUIScript.instanse.ShowName(name);
            }
            else { CreateMessageWindowGUIScript.instanse.show_name_window = false; }

            linevoice = nextvoice;
            nextvoice = "empty";
            if (linevoice != "empty") { CreateVoiceScript.instanse.LoadVoice(linevoice); }
            AddLog(name + text, linevoice);
        }
    }

    /// <summary>
    /// Opens the choice menu. Entry 0 is the count of filled entries ("5" for two choices), then
    /// target and text by turns; a target whose label was passed before is flagged for grey.
    /// </summary>
    static void Select(string[] choice)
    {
        string[] menu = new string[100];
        int[] flags = new int[100];
        for (int i = 0; i < 100; i++) { menu[i] = string.Empty; }

        menu[0] = (choice.Length + 1).ToString();
        for (int i = 0; i < choice.Length; i++)
        {
            menu[i + 1] = choice[i];
            int label = System.Array.IndexOf(Scenario, choice[i]);
            if (i % 2 == 0 && label != -1 && didread[label] == 1) { flags[i + 1] = 1; }
        }
        CreateMessageWindowGUIScript.instanse.CallselectdialogDidRead(menu, flags);
    }

    /// <summary>
    /// Puts the counter on the label, which counts as passed.
    /// </summary>
    public static void SenarioJump(string label)
    {
        int at = System.Array.IndexOf(Scenario, label);
        if (at != -1)
        {
            ShowTextNum = at;
            didread[at] = 1;
        }
    }

    /// <summary>
    /// Text of the current line when it is a message, else "".
    /// </summary>
    public static string GetShowText()
    {
        if (ShowTextNum < 0 || ShowTextNum >= Scenario.Length) { return string.Empty; }

        string line = Scenario[ShowTextNum];
        if (line.StartsWith("*") || line.StartsWith("#")) { return string.Empty; }
        if (line.StartsWith("【") && line.IndexOf("】") > 0) { return line.Substring(line.IndexOf("】") + 1); }
        return line;
    }

    public static int GetShowTextLength()
    {
        return GetShowText().Length;
    }

    /// <summary>
    /// Adds an entry to the backlog; when it is full the oldest entry goes.
    /// </summary>
    public static void AddLog(string text, string voice)
    {
        if (log_num == logs.Length)
        {
            System.Array.Copy(logs, 1, logs, 0, logs.Length - 1);
            System.Array.Copy(log_voice, 1, log_voice, 0, log_voice.Length - 1);
            System.Array.Copy(logs_vs, 1, logs_vs, 0, logs_vs.Length - 1);
            log_num--;
        }
        logs[log_num] = text;
        log_voice[log_num] = voice;
        logs_vs[log_num] = voice != "empty" ? 1 : 0;
        log_num++;
    }

    public static void resetlog()
    {
        log_num = 0;
    }
}
