using UnityEngine;
using System.IO;

/// <summary>
/// The settings that the config scene stores, and the save data: slot files, the backlog file and the
/// read marks. Other scripts reach it through the static instanse field set in Awake.
/// </summary>
public class QSaveQLoadScript : MonoBehaviour
{
    public static QSaveQLoadScript instanse;

    public int WordSpeed;
    public int AutoSpeed;
    public bool NonReadSkip;
    public bool VoiceOffChangePage;
    public bool VoiceBGMDown;
    public bool MessegeColor;
    public string ExSet01;
    public float BGMvol;
    public float SEvol;
    public float CVvol;
    public bool didbgano;

    /// <summary>
    /// The current game data, as a slot file holds it: scenario counter, shown name, voice, text and
    /// background ("empty" for no name, voice or background). Static, so a load of GameMain keeps it.
    /// </summary>
    static string[] gamedata = new string[] { "-1", "empty", "empty", string.Empty, "empty" };

    void Awake()
    {
        instanse = this;

        WordSpeed = PlayerPrefs.GetInt("WordSpeed", 1);
        AutoSpeed = PlayerPrefs.GetInt("AutoSpeed", 2);
        NonReadSkip = PlayerPrefs.GetInt("NonReadSkip", 0) == 1;
        VoiceOffChangePage = PlayerPrefs.GetInt("VoiceOffChangePage", 0) == 1;
        VoiceBGMDown = PlayerPrefs.GetInt("VoiceBGMDown", 0) == 1;
        MessegeColor = PlayerPrefs.GetInt("MessegeColor", 1) == 1;
        ExSet01 = PlayerPrefs.GetString("ExSet01", "false");
        BGMvol = PlayerPrefs.GetFloat("BGMvol", 1f);
        SEvol = PlayerPrefs.GetFloat("SEvol", 1f);
        CVvol = PlayerPrefs.GetFloat("CVvol", 1f);
    }

    /// <summary>
    /// Lines of the "CharaName" system file: "name r g b".
    /// </summary>
    public string[] LoadCharaName()
    {
        return File.ReadAllText(FileLoad.Filepathinfo("system", "CharaName").FullName).Split(new char[] { '\r', '\n' }, System.StringSplitOptions.RemoveEmptyEntries);
    }

    /// <summary>
    /// Writes savedata{slot:00}d from the line on screen and keeps it as the current game data. The
    /// read marks are written too. On a "#select" the line before it is kept, so that a return shows
    /// the question again and the next step opens the menu anew.
    /// </summary>
    public void SaveGameData(int slot)
    {
        CreateMessageWindowGUIScript window = CreateMessageWindowGUIScript.instanse;
        int at = LoadScenarioScript.ShowTextNum;
        if (at > 0 && at < LoadScenarioScript.Scenario.Length && LoadScenarioScript.Scenario[at].StartsWith("#select ")) { LoadScenarioScript.ShowTextNum--; }
        gamedata = new string[] { LoadScenarioScript.ShowTextNum.ToString(),
                                  window.show_name_window ? window.show_name : "empty",
                                  LoadScenarioScript.linevoice,
                                  LoadScenarioScript.GetShowText(),
                                  Sprite2DBGImageScript.instanse.bgname };
        LoadScenarioScript.ShowTextNum = at;
        File.WriteAllLines(FileLoad.SavePath() + "/savedata" + slot.ToString("00") + "d", gamedata);
        File.WriteAllText(FileLoad.SavePath() + "/didread", string.Concat(LoadScenarioScript.didread));
    }

    /// <summary>
    /// Reads savedata{slot:00}d into the current game data.
    /// </summary>
    public void LoadPageLoad(int slot)
    {
        gamedata = File.ReadAllLines(FileLoad.SavePath() + "/savedata" + slot.ToString("00") + "d");
    }

    /// <summary>
    /// The scenario counter and the voice of its line back from the game data.
    /// </summary>
    public void AgainGameData1()
    {
        LoadScenarioScript.ShowTextNum = int.Parse(gamedata[0]);
        LoadScenarioScript.linevoice = gamedata[2];
    }

    /// <summary>
    /// The background, the line and its name plate of the game data, shown at once.
    /// </summary>
    public void AgainGameData2()
    {
        if (gamedata[4] != "empty")
        {
            Sprite2DBGImageScript.instanse.ChengeBGStart(gamedata[4]);
            Sprite2DBGImageScript.instanse.QChengeBGStart();
        }
        CreateMessageWindowGUIScript.instanse.LoadScenario(gamedata[3]);
        if (gamedata[1] != "empty") { CreateMessageWindowGUIScript.instanse.ShowName(gamedata[1]); }
        else { CreateMessageWindowGUIScript.instanse.show_name_window = false; }
    }

    public string ReturnText()
    {
        return gamedata[3];
    }

    public string ReturnName()
    {
        return gamedata[1];
    }

    public string ReturnVoicename()
    {
        return gamedata[2];
    }

    /// <summary>
    /// Writes the backlog, an entry a line: voice, a tab, text.
    /// </summary>
    public void SaveBackLog()
    {
        string[] lines = new string[LoadScenarioScript.log_num];
        for (int i = 0; i < lines.Length; i++) { lines[i] = LoadScenarioScript.log_voice[i] + "\t" + LoadScenarioScript.logs[i]; }
        File.WriteAllLines(FileLoad.SavePath() + "/backlog", lines);
    }

    /// <summary>
    /// The backlog as SaveBackLog wrote it; empty when there is no file.
    /// </summary>
    public void LoadBackLog()
    {
        LoadScenarioScript.resetlog();
        string path = FileLoad.SavePath() + "/backlog";
        if (!File.Exists(path)) { return; }

        foreach (string line in File.ReadAllLines(path))
        {
            string[] b = line.Split(new char[] { '\t' }, 2);
            LoadScenarioScript.AddLog(b[1], b[0]);
        }
    }

    /// <summary>
    /// The log starts afresh.
    /// </summary>
    public void CallFirstlog()
    {
        LoadScenarioScript.resetlog();
    }

    /// <summary>
    /// Lines marked read in the file count as read; nothing changes when there is no file.
    /// </summary>
    public void LoadDidRead()
    {
        string path = FileLoad.SavePath() + "/didread";
        if (!File.Exists(path)) { return; }

        string marks = File.ReadAllText(path);
        for (int i = 0; i < marks.Length && i < LoadScenarioScript.didread.Length; i++)
        {
            if (marks[i] == '1') { LoadScenarioScript.didread[i] = 1; }
        }
    }
}
