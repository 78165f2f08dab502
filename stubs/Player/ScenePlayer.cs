// Stand-in for Unity's player, the engine's runtime (not game code). It builds the GameMain scene as
// its Unity scene holds it, calls every Awake, then every Start, then each frame (1/60 s) every
// Update and every OnGUI, as Unity does, and feeds the input of the commands typed at it. The prefs
// set with "pref" are what the game's other scenes (title, save, load, config) would have set; those
// scenes are not here, so a load of any other level only prints it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using Object = UnityEngine.Object;

public class ScenePlayer
{
    readonly TextWriter output;
    List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
    /// <summary>
    /// GUI.depth each script set in its last OnGUI: higher depth draws first, lower on top.
    /// </summary>
    Dictionary<MonoBehaviour, int> depths = new Dictionary<MonoBehaviour, int>();
    /// <summary>
    /// The scene's BGM, SE and voice sources, for show.
    /// </summary>
    AudioSource[] sources = new AudioSource[3];

    /// <summary>
    /// A new start of the player: no prefs, no input, the mouse at 0,0, a window of 1280x720.
    /// </summary>
    public ScenePlayer(TextWriter output)
    {
        this.output = output;
        PlayerPrefs.DeleteAll();
        Input.held.Clear();
        Input.mouseHeld[0] = Input.mouseHeld[1] = false;
        Input.pointer = new Vector2(0f, 0f);
        Screen.SetResolution(1280, 720, false);
    }

    public void Command(string line)
    {
        string[] a = line.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        if (a.Length == 0) { return; }

        switch (a[0])
        {
            case "pref": PlayerPrefs.SetString(a[1], string.Join(" ", a.Skip(2))); break;
            case "level": Application.LoadLevel(a[1]); LoadLevel(); break;
            case "frames": for (int i = int.Parse(a[1]); i > 0; i--) { Frame(); } break;
            case "key": Key(a[1], true); Key(a[1], false); break;
            case "hold": Key(a[1], true); break;
            case "release": Key(a[1], false); break;
            case "click": Click(0, a); break;
            case "rclick": Click(1, a); break;
            case "move": Input.pointer = new Vector2(float.Parse(a[1], CultureInfo.InvariantCulture), float.Parse(a[2], CultureInfo.InvariantCulture)); Frame(); break;
            case "wheel": Input.wheel = float.Parse(a[1], CultureInfo.InvariantCulture); Frame(); break;
            case "fullscreen": Screen.fullScreen = a[1] == "1"; break;
            case "show": output.Write(Show()); break;
            default: output.WriteLine("unknown command: " + line); break;
        }
    }

    /// <summary>
    /// A key goes down (and stays held) or comes up, for one frame.
    /// </summary>
    void Key(string name, bool down)
    {
        KeyCode key = Enum.Parse<KeyCode>(name, true);
        if (down) { Input.held.Add(key); Input.pressed.Add(key); }
        else { Input.held.Remove(key); Input.released.Add(key); }
        Frame();
    }

    /// <summary>
    /// The mouse comes to X Y and rests there a frame, then the button goes down for a frame and up
    /// the next.
    /// </summary>
    void Click(int button, string[] a)
    {
        Command("move " + a[1] + " " + a[2]);
        Input.mouseHeld[button] = Input.mousePressed[button] = true;
        Frame();
        Input.mouseHeld[button] = false;
        Input.mouseReleased[button] = true;
        Frame();
    }

    public void Frame()
    {
        Time.deltaTime = 1f / 60f;
        Time.realtimeSinceStartup += Time.deltaTime;
        GUI.drawn.Clear();
        GUI.tooltip = string.Empty;

        foreach (MonoBehaviour b in behaviours) { Call(b, "Update"); }
        foreach (MonoBehaviour b in behaviours.OrderByDescending(b => depths.GetValueOrDefault(b)).ToList())
        {
            GUI.depth = 0;
            Call(b, "OnGUI");
            depths[b] = GUI.depth;
        }

        // Presses, releases and the wheel last one frame.
        Input.pressed.Clear();
        Input.released.Clear();
        Input.mousePressed[0] = Input.mousePressed[1] = false;
        Input.mouseReleased[0] = Input.mouseReleased[1] = false;
        Input.wheel = 0f;

        if (Application.requestedLevel != null) { LoadLevel(); }
    }

    /// <summary>
    /// Unity logs an exception of a script and plays on; so does the player.
    /// </summary>
    void Call(MonoBehaviour b, string method)
    {
        MethodInfo m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        if (m == null) { return; }
        try
        {
            m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, null, null);
        }
        catch (Exception e)
        {
            output.WriteLine("error: " + b.GetType().Name + "." + method + ": " + e.GetType().Name + ": " + e.Message);
        }
    }

    /// <summary>
    /// Ends the scene and prints the level asked for; GameMain is built afresh.
    /// </summary>
    void LoadLevel()
    {
        string level = Application.requestedLevel;
        Application.requestedLevel = null;
        output.WriteLine("level " + level);

        foreach (GameObject old in Object.FindObjectsOfType<GameObject>()) { Object.Destroy(old); }
        behaviours.Clear();
        depths.Clear();
        if (level == "GameMain") { BuildGameMain(); }
    }

    /// <summary>
    /// The GameMain scene: its objects and components, with the values its inspector holds.
    /// </summary>
    void BuildGameMain()
    {
        GameObject camera = new GameObject("Main Camera");
        camera.AddComponent<Camera>();
        camera.AddComponent<FadeCamera>();

        GameObject window = new GameObject("MessageWindow");
        CreateMessageWindowGUIScript script = window.AddComponent<CreateMessageWindowGUIScript>();
        script.sr = new SpriteRenderer[3];
        for (int i = 0; i < 3; i++) { script.sr[i] = new GameObject("MessageWindow/sprite" + i).AddComponent<SpriteRenderer>(); }
        script.show_msg_window = true;

        GameObject background = new GameObject("Background");
        background.AddComponent<SpriteRenderer>();
        background.AddComponent<Sprite2DBGImageScript>();

        GameObject system = new GameObject("GameSystem");
        system.AddComponent<QSaveQLoadScript>();
        system.AddComponent<LoadScenarioScript>();
        system.AddComponent<CreateSoundScript>().audiosource = sources[0] = system.AddComponent<AudioSource>();
        system.AddComponent<CreateSeScript>().audiosource = sources[1] = system.AddComponent<AudioSource>();
        system.AddComponent<CreateVoiceScript>().audiosource = sources[2] = system.AddComponent<AudioSource>();
        system.AddComponent<CreateScrollViewGUIScript>();
        system.AddComponent<InformationScript>();

        behaviours = Object.FindObjectsOfType<MonoBehaviour>().ToList();
        foreach (MonoBehaviour b in behaviours) { Call(b, "Awake"); }
        foreach (MonoBehaviour b in behaviours) { Call(b, "Start"); }
    }

    /// <summary>
    /// What the last frame drew: sprites with their texture, then each texture, label and button in
    /// the order drawn (the fade panel among them, with its colour), then the sound sources.
    /// </summary>
    public string Show()
    {
        StringBuilder s = new StringBuilder();
        foreach (SpriteRenderer r in Object.FindObjectsOfType<SpriteRenderer>())
        {
            if (r.enabled && r.sprite != null) { s.AppendLine("sprite " + r.gameObject.name + " " + r.sprite.name); }
        }
        foreach (string line in GUI.drawn) { s.AppendLine(line); }

        string[] names = new string[] { "BGM", "SE", "Voice" };
        for (int i = 0; i < 3; i++)
        {
            if (sources[i] == null) { continue; }
            string clip = sources[i].clip != null ? sources[i].clip.name : "-";
            s.AppendLine("sound " + names[i] + " " + clip + " volume " + sources[i].volume.ToString("0.00", CultureInfo.InvariantCulture) + (sources[i].isPlaying ? " playing" : string.Empty));
        }
        return s.ToString();
    }
}
