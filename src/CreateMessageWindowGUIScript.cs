/*
 * Runs the in-game message window of a Unity scene: it types scenario text into an IMGUI window,
 * shows the speaker name and choice menus, and drives the auto, skip, save, load, config, log and
 * replay buttons and their keyboard shortcuts. Awake reads the project resolution and letterbox
 * offsets. Start builds the layout from text files and restores log and game state according to
 * the scene the player came from. Update moves through the scenario with GoOnReading and
 * SkipGoOnReading, which fetch at most one new line between two Update calls. OnGUI draws from the
 * fields Update sets, and the tooltips it leaves are read by HoverChack to swap button images and
 * tell Update whether the pointer is over a button.
 */
using UnityEngine;
using UnityEngine.UI;
using System.IO;
using System;

public class CreateMessageWindowGUIScript : MonoBehaviour
{
    /// <summary>
    /// Static handle set to this instance in Start and again in StartSystem, so it refers to
    /// whichever instance started last.
    /// </summary>
    public static CreateMessageWindowGUIScript instanse;

    /// <summary>
    /// Lines of the gamewindow file, filled by systemRead with empty lines already dropped.
    /// </summary>
    string[] system;
    /// <summary>
    /// Top-left GUI positions (origin top-left, y down) of the message window [0], name window [1]
    /// and choice window [2], letterbox offsets included; set by SetPos and overridden by
    /// Windowpos.
    /// </summary>
    Vector2[] pos = new Vector2[3];
    /// <summary>
    /// Hover state per tooltip id: nowflg is what HoverChack saw in this pass and didflg what it
    /// last applied, so images, colours and sounds change only when the two differ. Ids 1-16 and
    /// 31-37 are used.
    /// </summary>
    int[] nowflg = new int[100];
    int[] didflg = new int[100];

    /// <summary>
    /// Window textures: [0] message window, [1] name window, [2] choice window; the remaining slots
    /// keep the clear texture.
    /// </summary>
    Texture2D[] t2d;
    Texture2D[] c2d;
    /// <summary>
    /// 1x1 fully transparent texture built in Awake, used to fill texture arrays before real images
    /// are loaded so nothing draws from those slots.
    /// </summary>
    Texture2D clear;

    /// <summary>
    /// Text drawn in the message window this frame; while a line is typing it holds a growing
    /// prefix of text.
    /// </summary>
    string show_message = "empty";
    public string show_name = string.Empty;
    /// <summary>
    /// Scene to load when the jump timer in Update runs out; empty means no jump is pending.
    /// </summary>
    string lebelname = string.Empty;
    /// <summary>
    /// Parallel to NameColor, both filled by CharaNameSet with the same index for a name and its
    /// colour.
    /// </summary>
    string[] CharaName;
    Color[] NameColor;
    /// <summary>
    /// Wheel delta of this frame; Update negates it so scrolling toward the user gives a positive
    /// value, which counts as a reading click.
    /// </summary>
    float scroll;
    int size = 6;
    Texture2D[] t3d;
    /// <summary>
    /// Images of the type 15 picture menu: [0] its background, [1]-[7] its seven buttons, which
    /// HoverChack swaps for _on versions.
    /// </summary>
    Texture2D[] s2d = new Texture2D[10];
    /// <summary>
    /// 1x1 opaque black texture stretched by OnGUI for the letterbox bars and for the full-screen
    /// cover.
    /// </summary>
    Texture2D bgblack;
    /// <summary>
    /// While true OnGUI covers the whole screen in black; set by fade callbacks and by input during
    /// a jump, cleared by BKout.
    /// </summary>
    public bool blsw;
    /// <summary>
    /// Seconds left, once acrossnow is set, before the scene in lebelname is loaded.
    /// </summary>
    float acrosstimer = 0.8f;
    bool acrossnow;
    /// <summary>
    /// Whether quick load is allowed: false at start when the quick-save file is missing, set true
    /// by any quick save; gates F2 and the quick-load button.
    /// </summary>
    bool Qloadsw = true;
    /// <summary>
    /// Fullscreen flag last handled, compared each frame with Screen.fullScreen to detect a switch.
    /// </summary>
    bool oldFscreen;
    /// <summary>
    /// Keyboard highlight in a choice menu: 0 none, 1-6 the highlighted row.
    /// </summary>
    int CursorNum;
    /// <summary>
    /// Seconds left after the pointer leaves a button before HoverChack reverts all highlights.
    /// </summary>
    float timecount;
    /// <summary>
    /// Counted down to 0 by both fullscreen checks; ChackFullScreen sets it to 1 when returning to
    /// a window.
    /// </summary>
    float fadecnt;

    /// <summary>
    /// Coordinate overrides from the SystemButton file: line i of the file lands in index i and 0
    /// means keep the default.
    /// </summary>
    int[] addpos = new int[20];
    /// <summary>
    /// Vertical step between the stacked buttons; SetPos sets it to 24 before using it.
    /// </summary>
    int buttonMargin = 22;
    /// <summary>
    /// Length of btn; slot 21 is never given its own image and stays clear.
    /// </summary>
    int buttonsize = 22;
    /// <summary>
    /// Button images: 0-6 auto, skip, config, quick save, quick load, save, load; 7 window off; 8
    /// its help image; 9 log; 10 repeat; 11-20 caption images drawn at hover id + 10.
    /// </summary>
    Texture2D[] btn;
    /// <summary>
    /// Top-left positions of buttons: 0-7 match btn, 9 is the page-break indicator, 10 log, 11
    /// repeat, 15 the hover caption.
    /// </summary>
    Vector2[] bpos = new Vector2[20];

    /// <summary>
    /// Makes the first Update overwrite the from and base preferences, after StartSystem has
    /// already read them.
    /// </summary>
    bool StartUpFirst = true;


    /// <summary>
    /// Tooltip id left by the last OnGUI pass; empty when the pointer is over no tooltip control.
    /// </summary>
    string hover = string.Empty;
    /// <summary>
    /// OnGUI passes since the pointer left a tooltip control; the click-driven advance in Update
    /// needs it above 4, so a click on a button does not also advance the text.
    /// </summary>
    int hosw;

    /// <summary>
    /// Frames between forced skip steps while Ctrl is held; skipcnt counts them down.
    /// </summary>
    public int skipcnta = 4;
    int skipcnt;
    /// <summary>
    /// Set to 0 at the start of each Update and to 1 by any advance, so GoOnReading and
    /// SkipGoOnReading fetch at most one new line until the next Update even when several paths
    /// call them.
    /// </summary>
    int SkipOnoneturn;

    /// <summary>
    /// Seconds the hover caption stays on screen, set to 1 each pass a main button is hovered.
    /// </summary>
    float WardCounter = 0;

    /// <summary>
    /// Index into btn of the caption to draw, the hovered id plus 10.
    /// </summary>
    int WardNumber = 0;


    /// <summary>
    /// Defaults for message and name font sizes; systemRead can replace both, and must do so before
    /// Start builds the styles.
    /// </summary>
    int Tfontsize = 28;
    int Nfontsize = 24;

    /// <summary>
    /// Frame of the page-break animation, 0-39 into t_line; held at the blank frame 39 while a line
    /// types.
    /// </summary>
    int line_num;
    /// <summary>
    /// Text area inside the message window: [0] left offset, [1] top offset, [2] subtracted from
    /// the width, [3] from the height. For a 1200x200 window at (40,520) the text rect is (234,
    /// 590, 822, 170).
    /// </summary>
    int[] msw_margin = new int[] { 194, 70, 378, 30 };
    /// <summary>
    /// Same layout for the name window; all zero, so the name label fills the whole name window.
    /// </summary>
    int[] naw_margin = new int[] { 0, 0, 0, 0 };
    /// <summary>
    /// Line shown before the latest advance, saved by GoOnReading and SkipGoOnReading; Update keeps
    /// it on screen while a choice waits.
    /// </summary>
    string backupmes = string.Empty;
    /// <summary>
    /// Full current line as returned by LoadScenarioScript.GetShowText.
    /// </summary>
    string text = string.Empty;

    /// <summary>
    /// Choice menu layouts picked by jumpstg[0]: [0] left offset inside the choice window, [1]
    /// subtracted from its width, then the top offsets of the rows. sel_margin6 instead holds
    /// left-column x, right-column x, width reduction and three row tops.
    /// </summary>
    int[] sel_margin2 = new int[] { 10, 20, 30, 80, 130 };
    int[] sel_margin3 = new int[] { 10, 20, 30, 60, 110, 160 };
    int[] sel_margin4 = new int[] { 10, 20, 30, 30, 70, 110, 150 };
    int[] sel_margin6 = new int[] { 30, 260, 320, 60, 110, 160 };

    /// <summary>
    /// Positions for the type 15 picture menu: [0] its background, [1]-[7] its buttons; SetPos adds
    /// the letterbox offsets.
    /// </summary>
    Vector2[] Selpos = new Vector2[10];

    /// <summary>
    /// Font for the two message text styles; the name styles keep the default font.
    /// </summary>
    public Font mplusfont;

    /// <summary>
    /// [0] white message text, [2] the same in black for the outline, [1] white name text, [3]
    /// black name outline.
    /// </summary>
    GUIStyle[] style = new GUIStyle[5];
    GUIStyle Buttonstyle = new GUIStyle();
    /// <summary>
    /// One style per choice row, rebuilt each time a menu opens; white normally, red when hovered
    /// or under the keyboard cursor, gray when already read.
    /// </summary>
    GUIStyle[] selectstyle = new GUIStyle[10];

    /// <summary>
    /// Forty frames of the page-break indicator. At one frame per 80 ms a full cycle takes 3.2 s,
    /// the last 0.8 s of it blank.
    /// </summary>
    Texture2D[] t_line = new Texture2D[40];

    /// <summary>
    /// Set from FileLoad.MaterialName in Awake.
    /// </summary>
    string FileName = "GameMaterial";

    /// <summary>
    /// Step of the multi-frame fullscreen switch run by ChackFullScWin.
    /// </summary>
    int cfwcnt;

    /// <summary>
    /// Project resolution read from PlayerPrefs in Awake; prj_size picks the aspect test used for
    /// letterboxing, 1 for 16:9 and 2 for 4:3.
    /// </summary>
    int prj_sizex = 1280;
    int prj_sizey = 720;
    int prj_size = 1;

    /// <summary>
    /// m_textPos is the number of characters shown; m_curTim is the millisecond time of the last
    /// typing or indicator step, shared by both.
    /// </summary>
    int m_textPos = 0;
    int m_curTim = 0;
    /// <summary>
    /// While 0 and System_show_skip is set, Update cancels a running skip once and sets this to 1.
    /// </summary>
    public int didc;

    /// <summary>
    /// WordaSpeed picks the typing step (1-4); AutoSpeed divides the 4 s auto delay.
    /// </summary>
    int WordaSpeed = 0;
    int AutoSpeed = 0;

    /// <summary>
    /// Makes the first completed line call ResetPanel once.
    /// </summary>
    bool PanelResetflg = true;

    /// <summary>
    /// Seconds of scripted pause set by WaitTime; while non-zero Update blanks the text and counts
    /// down, then advances.
    /// </summary>
    public float waittime;

    /// <summary>
    /// Seconds since the line finished typing while auto mode is on.
    /// </summary>
    public float autotime;

    /// <summary>
    /// Debounce in seconds after a button or key action; buttons, shortcuts and Escape only act
    /// when it is exactly 0, which is why the countdown clamps at 0.
    /// </summary>
    public float clickbuttontimer;

    /// <summary>
    /// Message text colour saved before each advance and restored when a choice menu opens, so the
    /// prompt keeps the speaker colour ShowName gave it.
    /// </summary>
    Color didcolor;

    /// <summary>
    /// The from preference read in StartSystem: the scene that loaded this one.
    /// </summary>
    string GameFrom;
    /// <summary>
    /// Makes the first Update apply the saved BGM, SE and voice volumes once.
    /// </summary>
    bool FirstSystem;
    /// <summary>
    /// Set when the scene is entered with a base other than GameMain; CallFirstlog then runs once
    /// when the oneshot sequence reaches stage 0.
    /// </summary>
    bool LogFirstResetSwitch;

    /// <summary>
    /// stop_scenario blocks all reading input; wait_select marks an open choice menu; clickbutton
    /// swallows the current click; show_next_text means the line is fully shown; show_skip and
    /// AutoModeSwitch are skip and auto modes.
    /// </summary>
    public bool stop_scenario;
    public bool wait_select;
    public bool clickbutton;
    public bool show_msg_window;
    public bool show_name_window;
    public bool show_next_text;
    /// <summary>
    /// Copied from QSaveQLoadScript's NonReadSkip setting in StartSystem.
    /// </summary>
    public bool show_skip;
    public bool System_show_skip;
    public bool AutoModeSwitch;

    /// <summary>
    /// While true voice is stopped every frame, BKon and BKout do nothing and stopscenario and
    /// ResetStop leave stop_scenario alone; oneshotpoint selects its stage (5 becomes 4 and hides
    /// the window, 4 runs the timed fade, 0 restores).
    /// </summary>
    public bool oneshot1;
    float oneshottime;
    int oneshotpoint;

    /// <summary>
    /// Length from GetShowTextLength; typing stops at the smaller of this and text.Length.
    /// </summary>
    int text_num;

    /// <summary>
    /// Sprite renderers of the three windows; StartSystem gives them sprites and then disables
    /// their renderers.
    /// </summary>
    public SpriteRenderer[] sr;

    /// <summary>
    /// Texture names from the gamewindow file: plain, _on for hover, and N for the version drawn
    /// when TypeScene disables the button.
    /// </summary>
    string mes_window;
    string name_window;
    string Sys_auto;
    string Sys_auto_on;
    string Sys_autoN;
    string Sys_skip;
    string Sys_skip_on;
    string Sys_skipN;
    string Sys_config;
    string Sys_config_on;
    string Sys_configN;
    string Sys_qsave;
    string Sys_qsave_on;
    string Sys_qsaveN;
    string Sys_qload;
    string Sys_qload_on;
    string Sys_qloadN;
    string Sys_save;
    string Sys_save_on;
    string Sys_saveN;
    string Sys_load;
    string Sys_load_on;
    string Sys_loadN;

    /// <summary>
    /// Half of the extra width and height of a letterboxed fullscreen display, in project pixels;
    /// added to every GUI position and 0 in a window.
    /// </summary>
    float winaspx;
    float winaspy;


    /// <summary>
    /// Runs before Start, so the project size and letterbox offsets exist when StartSystem calls
    /// SetPos. GetInt returns 0 for a missing key.
    /// </summary>
    void Awake()
    {
        FileName = FileLoad.MaterialName;
        prj_sizex = PlayerPrefs.GetInt("prj_sizex");
        prj_sizey = PlayerPrefs.GetInt("prj_sizey");
        prj_size = PlayerPrefs.GetInt("prj_size");
        SetScreen();

        // Built here so Start can fill its texture arrays with it.
        clear = new Texture2D(1, 1);
        clear.SetPixel(0, 0, new Color(0f, 0f, 0f, 0f));
        clear.Apply();


    }

    /// <summary>
    /// Computes the letterbox offsets for the current mode at startup without changing the
    /// resolution; ChackFullScWin and ChackFullScreen repeat the same maths when the mode switches.
    /// </summary>
    void SetScreen()
    {
        // Half the project height as orthographic size gives one world unit per project pixel (720
        // gives 360), matching the sprites StartSystem creates at 1 pixel per unit.
        Camera.main.orthographicSize = prj_sizey / 2;

        // Recording the starting mode keeps ChackFullScWin from treating it as a switch on the
        // first frame.
        oldFscreen = Screen.fullScreen;

        // Only fullscreen gets offsets; a window keeps the project size and zero offsets.
        if (Screen.fullScreen)
        {
            if (prj_size == 1)
            {
                // Display taller than 16:9: take the height that matches the display aspect at
                // project width and put half the surplus above. For 1280x720 on 1920x1200, 1280 ×
                // 1200 / 1920 = 800, so winaspy = 40.
                if ((Screen.currentResolution.height * 16) > (Screen.currentResolution.width * 9))
                {
                    float y = prj_sizex * Screen.currentResolution.height;
                    float w = y / Screen.currentResolution.width;

                    winaspy = (w - prj_sizey) / 2;
                }
                else
                {
                    // Display as wide as 16:9 or wider: keep the height and widen instead. For 720
                    // on 2560x1080, 720 × 2560 / 1080 ≈ 1706.7, so winaspx ≈ 213.3.
                    float y = prj_sizey * Screen.currentResolution.width;
                    float x = y / Screen.currentResolution.height;

                    winaspx = (x - prj_sizex) / 2;
                }
            }
            else if (prj_size == 2)
            {
                // Same computation with a 4:3 test for prj_size 2.
                if ((Screen.currentResolution.height * 4) > (Screen.currentResolution.width * 3))
                {
                    float y = prj_sizex * Screen.currentResolution.height;
                    float w = y / Screen.currentResolution.width;

                    winaspy = (w - prj_sizey) / 2;
                }
                else
                {
                    float y = prj_sizey * Screen.currentResolution.width;
                    float x = y / Screen.currentResolution.height;

                    winaspx = (x - prj_sizex) / 2;
                }
            }
        }
    }

    // Use this for initialization
    void Start()
    {
        // Set before anything else so code reached from Start and StartSystem can already find
        // this instance.
        instanse = this;

        // Every slot starts as the clear texture; StartSystem loads the real window images into
        // t2d.
        t2d = new Texture2D[size];
        t3d = new Texture2D[size];

        for (int g = 0; g < size; g++)
        {
            t3d[g] = clear;
            t2d[g] = clear;
        }

        // Clears the hover flags and the static choice table, which otherwise keeps its values
        // across scene loads.
        for (int i = 0; i < 100; i++)
        {
            nowflg[i] = 0;
            didflg[i] = 0;
            jumpstg[i] = string.Empty;
        }

        c2d = new Texture2D[5];

        for (int i = 0; i < 5; i++)
        {
            c2d[i] = clear;
        }

        bgblack = new Texture2D(1, 1);
        bgblack.SetPixel(0, 0, new Color(0f, 0f, 0f, 1f));
        bgblack.Apply();

        // Frames 30-39 of the page-break animation are transparent, so the indicator blinks off
        // between cycles.
        for (int i = 30; i < 40; i++)
        {
            t_line[i] = new Texture2D(1, 1);
            t_line[i].SetPixel(0, 0, new Color(0f, 0f, 0f, 0f));
            t_line[i].Apply();
        }

        // Images of the type 15 picture menu; HoverChack and OCS swap 1-7 between normal and _on
        // versions.
        s2d[0] = FileLoad.LoadTexture2D("sysimage", "c_sb");
        s2d[1] = FileLoad.LoadTexture2D("sysimage", "c_yukino");
        s2d[2] = FileLoad.LoadTexture2D("sysimage", "c_kozue");
        s2d[3] = FileLoad.LoadTexture2D("sysimage", "c_mio");
        s2d[4] = FileLoad.LoadTexture2D("sysimage", "c_haru");
        s2d[5] = FileLoad.LoadTexture2D("sysimage", "c_kanon");
        s2d[6] = FileLoad.LoadTexture2D("sysimage", "c_riko");
        s2d[7] = FileLoad.LoadTexture2D("sysimage", "c_kouhani");

        // Loaded in reverse, so a rising line_num plays Pagebreak9 toward Pagebreak0; frames 10-20
        // hold the last image and 21-29 replay the first ten backwards, so ten images serve all
        // thirty frames.
        t_line[0] = FileLoad.LoadTexture2D("sysimage", "Pagebreak9");
        t_line[1] = FileLoad.LoadTexture2D("sysimage", "Pagebreak8");
        t_line[2] = FileLoad.LoadTexture2D("sysimage", "Pagebreak7");
        t_line[3] = FileLoad.LoadTexture2D("sysimage", "Pagebreak6");
        t_line[4] = FileLoad.LoadTexture2D("sysimage", "Pagebreak5");
        t_line[5] = FileLoad.LoadTexture2D("sysimage", "Pagebreak4");
        t_line[6] = FileLoad.LoadTexture2D("sysimage", "Pagebreak3");
        t_line[7] = FileLoad.LoadTexture2D("sysimage", "Pagebreak2");
        t_line[8] = FileLoad.LoadTexture2D("sysimage", "Pagebreak1");
        t_line[9] = FileLoad.LoadTexture2D("sysimage", "Pagebreak0");
        t_line[10] = t_line[9];
        t_line[11] = t_line[9];
        t_line[12] = t_line[9];
        t_line[13] = t_line[9];
        t_line[14] = t_line[9];
        t_line[15] = t_line[9];
        t_line[16] = t_line[9];
        t_line[17] = t_line[9];
        t_line[18] = t_line[9];
        t_line[19] = t_line[9];
        t_line[20] = t_line[9];
        t_line[21] = t_line[8];
        t_line[22] = t_line[7];
        t_line[23] = t_line[6];
        t_line[24] = t_line[5];
        t_line[25] = t_line[4];
        t_line[26] = t_line[3];
        t_line[27] = t_line[2];
        t_line[28] = t_line[1];
        t_line[29] = t_line[0];

        // Must run before the styles and StartSystem: it sets the font sizes and the window and
        // button texture names they use.
        systemRead();

        Buttonstyle = new GUIStyle();

        // style[0] and style[2] differ only in colour; OnGUI draws the black one four times
        // shifted by one pixel and the white one on top to outline the text.
        style[0] = new GUIStyle();
        style[0].fontSize = Tfontsize;
        style[0].richText = true;

        style[0].font = mplusfont;
        style[0].wordWrap = true;
        style[0].alignment = TextAnchor.UpperLeft;
        style[0].normal.textColor = Color.white;

        style[2] = new GUIStyle();
        style[2].fontSize = Tfontsize;
        style[2].richText = true;

        style[2].font = mplusfont;
        style[2].wordWrap = true;
        style[2].alignment = TextAnchor.UpperLeft;
        style[2].normal.textColor = Color.black;

        // Name styles get no font, are centred and do not wrap.
        style[1] = new GUIStyle();
        style[1].fontSize = Nfontsize;
        style[1].richText = true;
        style[1].wordWrap = false;
        style[1].alignment = TextAnchor.MiddleCenter;
        style[1].normal.textColor = Color.white;

        style[3] = new GUIStyle();
        style[3].fontSize = Nfontsize;
        style[3].richText = true;
        style[3].wordWrap = false;
        style[3].alignment = TextAnchor.MiddleCenter;
        style[3].normal.textColor = Color.black;

        // Runs last because it draws on the textures, styles and names prepared above.
        StartSystem();


    }
    /// <summary>
    /// Loads window and button images, places the windows, and restores log and game state
    /// according to the scene named in the from and base preferences.
    /// </summary>
    void StartSystem()
    {

        // Written by the previous scene; the first Update overwrites both with GameMain, so they
        // are read here.
        GameFrom = PlayerPrefs.GetString("from");
        // A non-empty jumptarget sets TypeScene, which disables the save and load buttons and
        // their keys.
        if (PlayerPrefs.GetString("jumptarget") != string.Empty) { TypeScene = true; }

        instanse = this;
        FirstSystem = true;

        // Copied once; when true and didc is 0, Update cancels a running skip once.
        System_show_skip = QSaveQLoadScript.instanse.NonReadSkip;

        //メッセージウィンドウ・名前入力ウィンドウ・選択肢ウィンドウ　この３つにシステムファイルのテクスチャを割り当てる。
        t2d[0] = FileLoad.LoadTexture2D("sysimage", mes_window);
        // Message and name window images come from systemRead; the choice window uses a fixed
        // name.
        t2d[1] = FileLoad.LoadTexture2D("sysimage", name_window);
        t2d[2] = FileLoad.LoadTexture2D("sysimage", "choice_window");



        // ExSet01 "0" to "10" pick mes_window0 to mes_window100 (for example "3" gives
        // mes_window30); "false" keeps mes_win from the gamewindow file; any other value is used
        // as the texture name as it stands.
        string skin = QSaveQLoadScript.instanse.ExSet01;
        if (skin == "0") { skin = "mes_window0"; }
        else if (skin == "1") { skin = "mes_window10"; }
        else if (skin == "2") { skin = "mes_window20"; }
        else if (skin == "3") { skin = "mes_window30"; }
        else if (skin == "4") { skin = "mes_window40"; }
        else if (skin == "5") { skin = "mes_window50"; }
        else if (skin == "6") { skin = "mes_window60"; }
        else if (skin == "7") { skin = "mes_window70"; }
        else if (skin == "8") { skin = "mes_window80"; }
        else if (skin == "9") { skin = "mes_window90"; }
        else if (skin == "10") { skin = "mes_window100"; }

        if (skin != "false") { t2d[0] = FileLoad.LoadTexture2D("sysimage", skin); }

        // テクスチャから座標に変換する
        SetPos();

        //実際にテクスチャをくっつける。
        sr[0].sprite = Sprite.Create(t2d[0],
                                     new Rect(0, 0,
                                             t2d[0].width,
                                             t2d[0].height),
                                             new Vector2(0f, 1f), 1f);
        // GUI coordinates become camera-centred, y-up units: x - prj_sizex / 2 and prj_sizey / 2 -
        // y. Window position (40,520) on 1280x720 becomes (-600,-160), and the (0,1) pivot puts
        // the sprite's top-left corner there.
        sr[0].transform.localPosition = new Vector3(pos[0].x - prj_sizex / 2, prj_sizey / 2 - pos[0].y, 0);

        sr[1].sprite = Sprite.Create(t2d[1],
                                     new Rect(0, 0,
                                             t2d[1].width,
                                             t2d[1].height),
                                             new Vector2(0f, 1f), 1f);
        sr[1].transform.localPosition = new Vector3(pos[1].x - prj_sizex / 2, prj_sizey / 2 - pos[1].y, 0);

        sr[2].sprite = Sprite.Create(t2d[2],
                                     new Rect(0, 0,
                                             t2d[2].width,
                                             t2d[2].height),
                                             new Vector2(0f, 1f), 1f);

        sr[2].transform.localPosition = new Vector3(pos[2].x - prj_sizex / 2, prj_sizey / 2 - pos[2].y, 0);


        // All three renderers are switched off, so the windows seen on screen are the ones OnGUI
        // draws with DrawTexture.
        sr[0].GetComponent<Renderer>().enabled = false;
        sr[1].GetComponent<Renderer>().enabled = false;
        sr[2].GetComponent<Renderer>().enabled = false;

        // Every slot starts clear, so a slot without its own image draws nothing.
        btn = new Texture2D[buttonsize];
        for (int i = 0; i < buttonsize; i++)
        {
            btn[i] = clear;
        }

        // Normal button images; HoverChack and the button handlers swap in the _on versions.
        btn[0] = FileLoad.LoadTexture2D("sysimage", Sys_auto);
        btn[1] = FileLoad.LoadTexture2D("sysimage", Sys_skip);
        btn[2] = FileLoad.LoadTexture2D("sysimage", Sys_config);
        btn[3] = FileLoad.LoadTexture2D("sysimage", Sys_qsave);
        btn[4] = FileLoad.LoadTexture2D("sysimage", Sys_qload);
        btn[5] = FileLoad.LoadTexture2D("sysimage", Sys_save);
        btn[6] = FileLoad.LoadTexture2D("sysimage", Sys_load);

        btn[7] = FileLoad.LoadTexture2D("sysimage", "winoff_");
        btn[8] = FileLoad.LoadTexture2D("sysimage", "mes_help");

        btn[9] = FileLoad.LoadTexture2D("sysimage", "Sys_log");
        btn[10] = FileLoad.LoadTexture2D("sysimage", "Sys_repeat");

        // Caption images, drawn by OnGUI at index hover id + 10 while a main button is hovered:
        // hover "3" shows btn[13].
        btn[11] = FileLoad.LoadTexture2D("sysimage", "w_auto");
        btn[12] = FileLoad.LoadTexture2D("sysimage", "w_skip");
        btn[13] = FileLoad.LoadTexture2D("sysimage", "w_config");
        btn[14] = FileLoad.LoadTexture2D("sysimage", "w_qsave");
        btn[15] = FileLoad.LoadTexture2D("sysimage", "w_qload");
        btn[16] = FileLoad.LoadTexture2D("sysimage", "w_save");
        btn[17] = FileLoad.LoadTexture2D("sysimage", "w_load");
        btn[18] = FileLoad.LoadTexture2D("sysimage", "w_Close");
        btn[19] = FileLoad.LoadTexture2D("sysimage", "w_log");
        btn[20] = FileLoad.LoadTexture2D("sysimage", "w_repeat");

        // In TypeScene the four save and load buttons use their N images and OnGUI draws them as
        // plain pictures.
        if (TypeScene)
        {
            btn[3] = FileLoad.LoadTexture2D("sysimage", Sys_qsaveN);
            btn[4] = FileLoad.LoadTexture2D("sysimage", Sys_qloadN);
            btn[5] = FileLoad.LoadTexture2D("sysimage", Sys_saveN);
            btn[6] = FileLoad.LoadTexture2D("sysimage", Sys_loadN);
        }

        // Quick save is slot 0; without its file F2 and the quick-load button stay inactive until
        // a quick save is made.
        string scfile = FileLoad.SavePath() + "/savedata00d";

        if (!File.Exists(scfile)) { Qloadsw = false; }

        // Default choice styles, rebuilt again whenever a menu opens.
        for (int i = 0; i < 10; i++)
        {
            selectstyle[i] = new GUIStyle();
            selectstyle[i].fontSize = 22;
            selectstyle[i].richText = true;
            selectstyle[i].wordWrap = true;
            selectstyle[i].alignment = TextAnchor.UpperCenter;
            selectstyle[i].normal.textColor = Color.white;

        }

        // Name colours must be known before the first ShowName call.
        CharaNameSet();
        // Fresh start from the title: stop sound, fetch the first line, and fade in.
        if (GameFrom == "GameTitle")
        {
            CreateSoundScript.instanse.StopSound(); GoOnReading();
            FadeInOutScript.StartAlphaFade(Color.black, true, 0.01f, 0.01f);//ほぼ消える

        }
        // Scene mode stops sound and fades in without fetching a line.
        if (GameFrom == "SceneMode")
        {
            CreateSoundScript.instanse.StopSound();
            FadeInOutScript.StartAlphaFade(Color.black, true, 0.01f, 0.01f);//ほぼ消える

        }
        // Back from save, load or config: restore the saved backlog unless base is LoadGame, in
        // which case the log is cleared; then restore game state in two calls and stop voice. For
        // a load, CallFirstlog runs after the restore.
        if (GameFrom == "SaveScene" || GameFrom == "LoadScene" || GameFrom == "GameConfig")
        {
            if (PlayerPrefs.GetString("base") != "LoadGame") { QSaveQLoadScript.instanse.LoadBackLog(); }
            else { LoadScenarioScript.resetlog(); }
            QSaveQLoadScript.instanse.AgainGameData1();
            QSaveQLoadScript.instanse.AgainGameData2();
            CreateVoiceScript.instanse.StopVoice();


            if (PlayerPrefs.GetString("base") == "LoadGame") { QSaveQLoadScript.instanse.CallFirstlog(); }

            // The line counts as fully shown with no pending click, so the next click advances.
            show_msg_window = true;
            show_next_text = true;
            clickbutton = false;
            wait_select = false;
            show_skip = false;
            clickbutton = false;
        }


        // Back from the map: restore log and state, then append one log entry from the saved voice
        // and text at log_num. A voice that is empty or "empty" counts as none and gets voice flag
        // 0.
        if (GameFrom == "GameMap")
        {
            QSaveQLoadScript.instanse.LoadBackLog();
            QSaveQLoadScript.instanse.AgainGameData1();
            QSaveQLoadScript.instanse.AgainGameData2();
            CreateVoiceScript.instanse.StopVoice();

            clickbutton = false;

            string voicename = QSaveQLoadScript.instanse.ReturnVoicename();
            string logtext = QSaveQLoadScript.instanse.ReturnText();

            Debug.Log(voicename);
            if (voicename != string.Empty && voicename != "empty")
            {
                LoadScenarioScript.log_voice[LoadScenarioScript.log_num] = voicename;
                LoadScenarioScript.logs_vs[LoadScenarioScript.log_num] = 1;
            }
            else
            {
                LoadScenarioScript.log_voice[LoadScenarioScript.log_num] = "empty";
                LoadScenarioScript.logs_vs[LoadScenarioScript.log_num] = 0;
            }
            LoadScenarioScript.logs[LoadScenarioScript.log_num] = logtext;
            LoadScenarioScript.log_num++;

        }

        // Any entry other than from GameMain marks the log for a one-time CallFirstlog when the
        // oneshot sequence ends.
        if (PlayerPrefs.GetString("base") != "GameMain")
        {
            LogFirstResetSwitch = true;
        }
        // A loaded game rebuilds the log as a single entry 0, with the speaker in front of the
        // text unless it is "empty", and sets log_num to 1 so the next line goes to slot 1.
        if (PlayerPrefs.GetString("base") == "LoadGame")
        {
            string voicename = QSaveQLoadScript.instanse.ReturnVoicename();
            string logtext = QSaveQLoadScript.instanse.ReturnText();
            string speaker = QSaveQLoadScript.instanse.ReturnName();

            Debug.Log(voicename);
            if (voicename != string.Empty && voicename != "empty")
            {
                LoadScenarioScript.log_voice[0] = voicename;
                LoadScenarioScript.logs_vs[0] = 1;
            }
            else
            {
                LoadScenarioScript.log_voice[0] = "empty";
                LoadScenarioScript.logs_vs[0] = 0;
            }
            LoadScenarioScript.log_num = 1;

            if (speaker == "empty")
            {
                LoadScenarioScript.logs[0] = logtext;
            }
            else
            {
                LoadScenarioScript.logs[0] = speaker + logtext;
            }
        }

        // Speeds are copied once; changes made in config take effect when this scene starts again.
        WordaSpeed = QSaveQLoadScript.instanse.WordSpeed;
        AutoSpeed = QSaveQLoadScript.instanse.AutoSpeed;

        // Loads the read-flag data after the log and state have been restored.
        QSaveQLoadScript.instanse.LoadDidRead();

    }
    /// <summary>
    /// Default layout: message window centred on the bottom edge, name window sitting on its
    /// top-left corner, choice window centred with its bottom at mid-height. With 1280x720 and a
    /// 1200x200 window the message window is at (40,520).
    /// </summary>
    void SetPos()
    {
        pos[0] = new Vector2(prj_sizex / 2 - t2d[0].width / 2, prj_sizey - t2d[0].height);
        pos[1] = new Vector2(pos[0].x, pos[0].y - t2d[1].height);
        pos[2] = new Vector2(prj_sizex / 2 - t2d[2].width / 2, prj_sizey / 2 - t2d[2].height);

        // Letterbox offsets are added once to the defaults; Windowpos adds them again only to the
        // positions it replaces.
        for (int i = 0; i < 3; i++)
        {
            pos[i].x += winaspx;
            pos[i].y += winaspy;
        }

        // Button column 100 px inside the window's right edge, from 5 px below its top, 24 px
        // apart. For a window at (40,520), 1200 wide, Auto is at (1140,525) and Load at
        // (1140,669).
        buttonMargin = 24;
        bpos[0] = new Vector2(pos[0].x + t2d[0].width - 100, pos[0].y + 5);
        bpos[1] = new Vector2(pos[0].x + t2d[0].width - 100, pos[0].y + 5 + (buttonMargin * 1));
        bpos[2] = new Vector2(pos[0].x + t2d[0].width - 100, pos[0].y + 5 + (buttonMargin * 2));
        bpos[3] = new Vector2(pos[0].x + t2d[0].width - 100, pos[0].y + 5 + (buttonMargin * 3));
        bpos[4] = new Vector2(pos[0].x + t2d[0].width - 100, pos[0].y + 5 + (buttonMargin * 4));
        bpos[5] = new Vector2(pos[0].x + t2d[0].width - 100, pos[0].y + 5 + (buttonMargin * 5));
        bpos[6] = new Vector2(pos[0].x + t2d[0].width - 100, pos[0].y + 5 + (buttonMargin * 6));
        // Window-off button 22 px in from the right edge and 20 px above the window top.
        bpos[7] = new Vector2(pos[0].x + t2d[0].width - 22, pos[0].y - 20);
        // Page-break indicator and hover caption have fixed places; log and repeat (bpos[10],
        // bpos[11]) keep their previous values, (0,0) at first, unless poswindow names them.
        bpos[9] = new Vector2(1046 + winaspx, 680 + winaspy);

        bpos[15] = new Vector2(1170 + winaspx, 480 + winaspy);

        // Fixed layout of the type 15 picture menu.
        Selpos[0] = new Vector2(0, 0);
        Selpos[1] = new Vector2(393, 30);
        Selpos[2] = new Vector2(668, 30);
        Selpos[3] = new Vector2(215, 290);
        Selpos[4] = new Vector2(844, 290);

        Selpos[5] = new Vector2(3120, 3380);
        Selpos[6] = new Vector2(3942, 3380);
        Selpos[7] = new Vector2(3496, 3292);

        for (int i = 0; i < Selpos.Length; i++)
        {
            Selpos[i].x += winaspx;
            Selpos[i].y += winaspy;
        }


        // Cleared so a missing or short SystemButton file leaves the rest at 0. Windowpos runs
        // first, so SystemButton wins for any coordinate both set; the button defaults above come
        // from the default message window, so moving MesWin in poswindow does not move them.
        for (int i = 0; i < addpos.Length; i++) { addpos[i] = 0; }
        Windowpos();
        ReadAddPos();

        if (addpos[0] != 0) { bpos[0].x = addpos[0] + winaspx; }
        if (addpos[1] != 0) { bpos[0].y = addpos[1] + winaspy; }
        if (addpos[2] != 0) { bpos[1].x = addpos[2] + winaspx; }
        if (addpos[3] != 0) { bpos[1].y = addpos[3] + winaspy; }
        if (addpos[4] != 0) { bpos[2].x = addpos[4] + winaspx; }
        if (addpos[5] != 0) { bpos[2].y = addpos[5] + winaspy; }
        if (addpos[6] != 0) { bpos[3].x = addpos[6] + winaspx; }
        if (addpos[7] != 0) { bpos[3].y = addpos[7] + winaspy; }
        if (addpos[8] != 0) { bpos[4].x = addpos[8] + winaspx; }
        if (addpos[9] != 0) { bpos[4].y = addpos[9] + winaspy; }
        if (addpos[10] != 0) { bpos[5].x = addpos[10] + winaspx; }
        if (addpos[11] != 0) { bpos[5].y = addpos[11] + winaspy; }
        if (addpos[12] != 0) { bpos[6].x = addpos[12] + winaspx; }
        if (addpos[13] != 0) { bpos[6].y = addpos[13] + winaspy; }
        if (addpos[14] != 0) { bpos[7].x = addpos[14] + winaspx; }
        if (addpos[15] != 0) { bpos[7].y = addpos[15] + winaspy; }
        if (addpos[16] != 0) { bpos[8].x = addpos[16] + winaspx; }
        if (addpos[17] != 0) { bpos[8].y = addpos[17] + winaspy; }

    }
    /// <summary>
    /// Reads SystemButton one line at a time; each line is split on spaces and '=' and its second
    /// token parsed, so "AutoX = 150" gives 150. The key text is ignored and the line's position
    /// decides the coordinate. Only a missing file is caught, leaving every entry 0.
    /// </summary>
    void ReadAddPos()
    {

        //テキストファイル開く
        FileInfo fi = FileLoad.Filepathinfo("system", "SystemButton");

        try
        {
            // StreamReaderを作る
            using (StreamReader sr = new StreamReader(fi.OpenRead(), System.Text.Encoding.UTF8))
            {
                //最後まで繰り返す
                char[] LineFeed = new char[] { '\r', '\n' };
                // Empty lines are dropped, so blank lines do not shift the indexes.
                adposexy = sr.ReadToEnd().Split(LineFeed, System.StringSplitOptions.RemoveEmptyEntries);

                // 1行ずつ可　
                char[] WhiteSpace = new char[] { ' ', '=' };
                for (int i = 0; i < adposexy.Length; i++)
                {
                    string[] b = adposexy[i].Split(WhiteSpace, System.StringSplitOptions.RemoveEmptyEntries);
                    // Index i follows the line order of the file, so lines must stay in the order
                    // SetPos expects.
                    addpos[i] = int.Parse(b[1]);
                }
            }
        }
        catch (FileNotFoundException)
        {
        }
    }
    /// <summary>
    /// Line buffer used by both Windowpos and ReadAddPos, each overwriting it.
    /// </summary>
    string[] adposexy;
    /// <summary>
    /// Reads poswindow lines of the form "Key = x y" and places the named button or window at those
    /// project coordinates plus the letterbox offset; unknown keys are skipped and a missing file
    /// is logged.
    /// </summary>
    void Windowpos()
    {
        FileInfo fi = FileLoad.Filepathinfo("system", "poswindow");

        try
        {
            // StreamReaderを作る
            using (StreamReader sr = new StreamReader(fi.OpenRead(), System.Text.Encoding.UTF8))
            {
                //最後まで繰り返す
                char[] LineFeed = new char[] { '\r', '\n' };
                adposexy = sr.ReadToEnd().Split(LineFeed, System.StringSplitOptions.RemoveEmptyEntries);

                // 1行ずつ可　
                char[] WhiteSpace = new char[] { ' ', '=' };
                for (int i = 0; i < adposexy.Length; i++)
                {
                    // 999 marks a line that is not a button, so the shared offset step below runs
                    // only for buttons; window lines add their offsets inline.
                    int turn = 999;

                    string[] b = adposexy[i].Split(WhiteSpace, System.StringSplitOptions.RemoveEmptyEntries);
                    if (b[0] == "Auto") { bpos[0] = new Vector2(int.Parse(b[1]), int.Parse(b[2])); turn = 0; }
                    else if (b[0] == "Skip") { bpos[1] = new Vector2(int.Parse(b[1]), int.Parse(b[2])); turn = 1; }
                    else if (b[0] == "Config") { bpos[2] = new Vector2(int.Parse(b[1]), int.Parse(b[2])); turn = 2; }
                    else if (b[0] == "Qsave") { bpos[3] = new Vector2(int.Parse(b[1]), int.Parse(b[2])); turn = 3; }
                    else if (b[0] == "Qload") { bpos[4] = new Vector2(int.Parse(b[1]), int.Parse(b[2])); turn = 4; }
                    else if (b[0] == "Save") { bpos[5] = new Vector2(int.Parse(b[1]), int.Parse(b[2])); turn = 5; }
                    else if (b[0] == "Load") { bpos[6] = new Vector2(int.Parse(b[1]), int.Parse(b[2])); turn = 6; }
                    else if (b[0] == "Winoff") { bpos[7] = new Vector2(int.Parse(b[1]), int.Parse(b[2])); turn = 7; }
                    else if (b[0] == "PageBreak") { bpos[9] = new Vector2(int.Parse(b[1]), int.Parse(b[2])); turn = 9; }

                    else if (b[0] == "Log") { bpos[10] = new Vector2(int.Parse(b[1]), int.Parse(b[2])); turn = 10; }
                    else if (b[0] == "Repeat") { bpos[11] = new Vector2(int.Parse(b[1]), int.Parse(b[2])); turn = 11; }

                    else if (b[0] == "MesWin") { pos[0] = new Vector2(int.Parse(b[1]), int.Parse(b[2])); pos[0].x += winaspx; pos[0].y += winaspy; }
                    else if (b[0] == "NameWin") { pos[1] = new Vector2(int.Parse(b[1]), int.Parse(b[2])); pos[1].x += winaspx; pos[1].y += winaspy; }
                    else if (b[0] == "SelWin") { pos[2] = new Vector2(int.Parse(b[1]), int.Parse(b[2])); pos[2].x += winaspx; pos[2].y += winaspy; }

                    // Adds the offset once to the button just placed.
                    if (turn != 999)
                    {
                        bpos[turn].x += winaspx;
                        bpos[turn].y += winaspy;
                    }
                }
            }
        }
        catch (FileNotFoundException)
        {
            UnityEngine.Debug.Log("ファイルが見つかりません。");
        }
    }

    /// <summary>
    /// Turns each entry "Name R G B" with 0-255 components into a colour: "A 255 128 0" gives (1,
    /// 0.502, 0, 1). Splitting on '=' as well allows "A = 255 128 0".
    /// </summary>
    void CharaNameSet()
    {
        string[] vs;
        string[] lineList;
        float red = 0;
        float green = 0;
        float blue = 0;

        char[] WhiteSpace = new char[] { ' ', '=' };

        // One entry per character; the arrays get exactly that length.
        vs = QSaveQLoadScript.instanse.LoadCharaName();
        CharaName = new string[vs.Length];
        NameColor = new Color[vs.Length];

        for (int i = 0; i < vs.Length; i++)
        {
            lineList = vs[i].Split(WhiteSpace, System.StringSplitOptions.RemoveEmptyEntries);
            CharaName[i] = lineList[0];

            red = float.Parse(lineList[1]);
            green = float.Parse(lineList[2]);
            blue = float.Parse(lineList[3]);

            // Alpha is always 1.
            NameColor[i] = new Color(red / 255f, green / 255f, blue / 255f, 1f);
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Cleared first, so exactly one advance can happen between this Update and the next.
        SkipOnoneturn = 0;


        // First frame only: StartSystem has already read from and base, so they can now be set for
        // the scenes opened from here.
        if (StartUpFirst)
        {
            StartUpFirst = false;
            PlayerPrefs.SetString("base","GameMain");
            PlayerPrefs.SetString("from", "GameMain");
            SingletonMonoBehaviour<FadeCamera>.Instance.ResetPanel();

        }

        // Read once so every later check in this frame sees the same value.
        scroll = Input.GetAxis("Mouse ScrollWheel");
        scroll *= -1;


        // Reading input is handled only when no background change is running and no dialog is
        // open.
        if (Sprite2DBGImageScript.chenge_bg_prosses == 0 && !DialogSwitch)
        {
            // Stage 4 of the oneshot sequence: hide the window, start a 2 s fade-out when
            // oneshottime is exactly 1, count it down to 0, then restore game data, drop the last
            // two log entries and fade back in.
            if (QSaveQLoadScript.instanse.didbgano)
            {
                if (oneshotpoint == 4)
                {
                    if (oneshot1)
                    {
                        show_msg_window= false;

                        if (oneshottime == 1)
                        {
                            FadeInOutScript.StartAlphaFade(Color.black, false, 2f, 0.1f);
                            Debug.Log("last?3");
                        }
                        if (oneshottime != 0)
                        {
                            oneshottime -= Time.deltaTime;
                            if (oneshottime < 0) { oneshottime = 0; }
                        }
                        else
                        {
                            QSaveQLoadScript.instanse.AgainGameData2();

                            // With fewer than two entries the log is cleared; otherwise two are
                            // removed, e.g. log_num 5 becomes 3 and entry 3's voice flag is
                            // cleared.
                            if (LoadScenarioScript.log_num < 2)
                            {
                                LoadScenarioScript.log_num = 0;
                                LoadScenarioScript.logs_vs[0] = 0;
                            }
                            else
                            {
                                LoadScenarioScript.logs_vs[LoadScenarioScript.log_num - 2] = 0;
                                LoadScenarioScript.log_num = LoadScenarioScript.log_num - 2;
                            }

                            oneshotpoint = 0;
                            oneshot1 = false;

                            show_msg_window = true;
                            FadeInOutScript.StartAlphaFade(Color.black, true, 2f, 0.1f);
                            Debug.Log("last?2");
                        }
                    }
                }
            }

            // Reading controls work only with the log view closed and the scenario not stopped.
            if (!CreateScrollViewGUIScript.show_flag && !stop_scenario)
            {
                // Space or right click toggles the message window.
                if (Input.GetKeyDown(KeyCode.Space) || Input.GetMouseButtonDown(1))
                {
                    show_msg_window = !show_msg_window;
                    ChengeActive(show_msg_window);
                }
                else if ((Input.GetKeyDown(KeyCode.Return) || Input.GetKey(KeyCode.KeypadEnter) || scroll > 0 || (Input.GetMouseButtonDown(0)) && !clickbutton) &&
                         (show_msg_window && show_next_text && !wait_select && !show_skip && hosw > 4 && !Input.GetKey(KeyCode.RightControl)&& !Input.GetKey(KeyCode.LeftControl)) ||
                         (show_message == string.Empty && text == string.Empty && waittime == 0 && !wait_select && !show_skip))
                         {

                    // Advance condition, with && binding tighter than ||: (Enter, keypad Enter,
                    // wheel toward user, or a left click no button took) with a finished line, no
                    // choice, no skip, more than 4 GUI passes off a button and no Ctrl held; or,
                    // with no input at all, an empty line with no wait, choice or skip, which
                    // moves past blank entries. Voice stops unless VoiceOffChangePage is set.
                    if (!QSaveQLoadScript.instanse.VoiceOffChangePage) { CreateVoiceScript.instanse.StopVoice(); }

                    // The colour before the advance is kept for Callselectdialog, and white is
                    // restored because ShowName may have tinted the text.
                    didcolor = style[0].normal.textColor;//文字色の変更
                    style[0].normal.textColor = new Color(1,1,1,1);

                    //メッセージ送りの中核の動作
                    GoOnReading();
                }
                else if (Input.GetKeyDown(KeyCode.Return) || Input.GetKey(KeyCode.KeypadEnter) || scroll > 0 || (Input.GetMouseButtonDown(0)) && !clickbutton)

                {
                    // The same input while the line is still typing completes it at once instead
                    // of advancing.
                    if ((show_msg_window && !show_next_text) && (!wait_select && !show_skip))
                    {
                        m_textPos = text.Length;
                        show_message = text;
                    }
                }

                // A hidden window comes back on Enter or a left click.
                if (!show_msg_window)
                {
                    if (Input.GetKeyDown(KeyCode.Return) || Input.GetKey(KeyCode.KeypadEnter) || (Input.GetMouseButtonDown(0)) && !clickbutton)
                    {
                        show_msg_window = true;
                        ChengeActive(show_msg_window);
                    }
                }

                // Stage 5 moves to 4 and hides the window; stage 0 ends the sequence: restore
                // data, reset the reading flags, run CallFirstlog once when the scene was entered
                // from elsewhere, and fade in over 1 s.
                if (oneshot1)
                {
                    if (oneshotpoint == 5)
                    {
                        oneshotpoint = 4;
                        show_msg_window = false;
                    }
                    if (oneshotpoint == 0)
                    {
                        QSaveQLoadScript.instanse.AgainGameData2();
                        oneshot1 = false;
                        blsw = false;
                        clickbutton = false;
                        show_msg_window = true;
                        show_next_text = true;
                        show_skip = false;

                        if (LogFirstResetSwitch)
                        {
                            QSaveQLoadScript.instanse.CallFirstlog();
                            LogFirstResetSwitch = false;
                        }

                        FadeInOutScript.StartAlphaFade(Color.black, true, 1f, 0.1f);//ほぼ消える
                        Debug.Log("last?1");
                    }
                }

                // Typing and the page-break indicator run only with no pending wait and no
                // tutorial wait.
                if (waittime == 0 && !TutoWait)
                {
                    if (show_msg_window && !show_next_text)
                    {
                        int now = (int)(Time.realtimeSinceStartup * 1000);

                        // Step per character: 1 gives 30 ms, 2 gives 10 ms, 3 and 4 give 1 ms (so
                        // one per frame in practice), and 4 also adds a character every frame.
                        // Other values keep the last speed, normally the 80 set below. At 30 ms a
                        // 60-character line takes about 1.8 s.
                        if (WordaSpeed == 1) { speed = 30; }
                        if (WordaSpeed == 2) { speed = 10; }
                        if (WordaSpeed == 3) { speed = 1; }
                        if (WordaSpeed == 4) { speed = 1; m_textPos++; }

                        if (now - m_curTim >= speed)
                        {
                            m_curTim = now;

                            // One more character per step until m_textPos passes text_num or
                            // text.Length; then the whole text is set and the line counts as
                            // finished.
                            if (m_textPos <= text_num&& m_textPos <= text.Length)
                            {

                                if (text != null) { show_message = text.Substring(0, m_textPos); }
                                m_textPos++;

                            }
                            else
                            {
                                show_message = text;
                                show_next_text = true;

                                // The panel reset runs only on the first finished line.
                                if (PanelResetflg)
                                {
                                    PanelResetflg = false;
                                    SingletonMonoBehaviour<FadeCamera>.Instance.ResetPanel();
                                }


                            }
                        }

                        // Held at the blank frame while typing; once the line is done the first
                        // indicator step wraps it to 0, so the animation starts at its first
                        // image.
                        line_num = 39;
                    }



                    // Indicator step every 80 ms on the clock shared with typing: while a line
                    // types, the faster typing step keeps resetting m_curTim, so the indicator
                    // only moves once the line is done.
                    int now2 = (int)(Time.realtimeSinceStartup * 1000);

                    speed = 80;
                    if (now2 - m_curTim >= speed)
                    {
                        m_curTim = now2;

                        line_num = line_num + 1;
                        if (line_num > 39) { line_num = 0; }

                    }

                }
                else
                {
                    // Scripted pause: the text is hidden, and a click, Enter or wheel sets
                    // waittime to 0 so the decrement below drops it under 0 and advances this
                    // frame. Without input, a waittime of 1.5 ends after about 1.5 s.
                    if (!TutoWait)
                    {
                        if (Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.KeypadEnter) || scroll > 0 || (Input.GetMouseButtonDown(0)) && !clickbutton) { waittime = 0; }
                        show_message = string.Empty;
                        waittime -= Time.deltaTime;
                        if (waittime < 0)
                        {
                            waittime = 0;

                            didcolor = style[0].normal.textColor;//文字色の変更
                            style[0].normal.textColor = new Color(1, 1, 1, 1);

                            GoOnReading();

                        }
                    }
                }

                // Any reading input or A cancels auto mode unless a button took the click; the 0.1
                // s timer keeps KeyBoardControll from turning auto back on with the same A press.
                if (Input.GetKeyDown(KeyCode.Return) || Input.GetKey(KeyCode.KeypadEnter) || scroll > 0 || (Input.GetMouseButtonDown(0)) || (Input.GetKeyDown(KeyCode.A)))
                {

                    if (AutoModeSwitch && !clickbutton)
                    {
                        clickbuttontimer = 0.1f;
                        AutoModeSwitch = false;
                        btn[0] = FileLoad.LoadTexture2D("sysimage", Sys_auto);
                    }
                }

                // 4 / AutoSpeed is integer division: AutoSpeed 1 advances after more than 4 s, 2
                // after more than 2 s, 4 after more than 1 s.
                if (AutoModeSwitch && show_next_text && !wait_select)
                {
                    autotime += Time.deltaTime;
                    if (autotime > (4 / AutoSpeed))
                    {
                        autotime = 0;

                        didcolor = style[0].normal.textColor;//文字色の変更
                        style[0].normal.textColor = new Color(1, 1, 1, 1);

                        GoOnReading();
                    }
                }

                // During skip, a click or any of K, A, S, L, C, F1, F2 without Ctrl advances once
                // more and leaves skip with the new line fully shown; the skip button returns to
                // its normal image in every case.
                if ((Input.GetMouseButtonDown(0) || Input.GetKeyDown(KeyCode.K) || Input.GetKeyDown(KeyCode.A) || Input.GetKeyDown(KeyCode.S)
                    || Input.GetKeyDown(KeyCode.L) || Input.GetKeyDown(KeyCode.C) || Input.GetKeyDown(KeyCode.F1) || Input.GetKeyDown(KeyCode.F2)))

                {
                    if (!Input.GetKey(KeyCode.RightControl)&&!Input.GetKey(KeyCode.LeftControl))
                    {
                        if (show_skip && !wait_select)
                        {
                            clickbuttontimer = 0.1f;
                            didcolor = style[0].normal.textColor;//文字色の変更
                            style[0].normal.textColor = new Color(1, 1, 1, 1);
                            show_name_window = false;
                            GoOnReading();
                            if (!wait_select)
                            {
                                show_skip = false;
                                m_textPos = text.Length;
                                show_message = text;
                            }
                        }
                        btn[1] = FileLoad.LoadTexture2D("sysimage", Sys_skip);
                        // Once the debounce is over these inputs also clear skip and release
                        // clickbutton, including when an open choice menu kept the branch above
                        // from running.
                        if (clickbuttontimer == 0) { show_skip = false; clickbutton = false; }

                    }
                }

                // Releasing the left button or an expired timer frees the click for reading again.
                if (Input.GetMouseButtonUp(0) || clickbuttontimer == 0) { clickbutton = false; }


                // Pressing Ctrl starts skip at once with one full line.
                if (Input.GetKeyDown(KeyCode.LeftControl) || Input.GetKeyDown(KeyCode.RightControl))
                {
                    if (!wait_select && show_msg_window) { show_skip = true;clickbuttontimer = 0.1f;

                        didcolor = style[0].normal.textColor;//文字色の変更
                        style[0].normal.textColor = new Color(1, 1, 1, 1);

                        SkipGoOnReading(); }
                }
                // Releasing Ctrl stops skip and brings the window back.
                if (Input.GetKeyUp(KeyCode.LeftControl) || Input.GetKeyUp(KeyCode.RightControl)) { show_skip = false;
                    show_msg_window = true;
                }

                // While skip is on and no choice waits, one line per frame is shown in full and
                // any background change is cut short by resetting its progress and calling
                // QChengeBGStart.
                if (show_skip && !wait_select)
                {
                    if (clickbuttontimer < 0.5) { style[0].normal.textColor = new Color(1, 1, 1, 1); }
                    show_msg_window = true;
                    ChengeActive(show_msg_window);
                    SkipGoOnReading();//キーボードが押されたままでスキップ状態にする
                    Sprite2DBGImageScript.chenge_bg_prosses = 0;
                    Sprite2DBGImageScript.instanse.QChengeBGStart();
                }

                // Cancels skip once while didc is 0 and the non-read-skip setting is on; didc
                // stays 1 until something else clears it.
                if (didc == 0)
                {
                    if (System_show_skip)
                    {
                        if (show_skip)
                        {
                            show_skip = false;
                            btn[1] = FileLoad.LoadTexture2D("sysimage", Sys_skip);
                            didc = 1;
                        }
                    }
                }


                // Unless VoiceBGMDown is set, BGM is lowered exactly while a voice plays.
                if (!QSaveQLoadScript.instanse.VoiceBGMDown)
                {
                    if (CreateVoiceScript.instanse.VoicePlayNow()) { CreateSoundScript.instanse.low_switch = true; }
                    else { CreateSoundScript.instanse.low_switch = false; }
                }

                // Keyboard shortcuts run only in plain reading state: window shown, no choice, no
                // skip, no swallowed click and no debounce.
                if (show_msg_window && !wait_select && !show_skip && !clickbutton && clickbuttontimer== 0) { KeyBoardControll(); }

            }


            // Clamped at 0 because several checks test for exactly 0.
            if (clickbuttontimer != 0)
            {
                clickbuttontimer -= Time.deltaTime;
                if (clickbuttontimer < 0) { clickbuttontimer = 0; }
            }

        }

        // The same ducking check outside the gate, so it keeps following the voice while a dialog
        // is open or a background changes.
        if (!QSaveQLoadScript.instanse.VoiceBGMDown)
        {
            if (CreateVoiceScript.instanse.VoicePlayNow()) { CreateSoundScript.instanse.low_switch = true; }
            else { CreateSoundScript.instanse.low_switch = false; }
        }

        // Holding Ctrl forces a skip step every skipcnta frames (4 by default) and cancels any
        // pending wait.
        if (!DialogSwitch)
        {
            if (!CreateScrollViewGUIScript.show_flag && !stop_scenario)
            {
                if ((Input.GetKey(KeyCode.RightControl) || Input.GetKey(KeyCode.LeftControl)) && !TutoWait)
                {
                    if (!wait_select)
                    {
                        skipcnt -= 1;
                        if (skipcnt <= 0)
                        {
                            skipcnt = skipcnta;
                            show_skip = true;
                            if (clickbuttontimer < 0.5) { style[0].normal.textColor = new Color(1, 1, 1, 1); }
                            SkipGoOnReading();
                            waittime = 0;
                            Sprite2DBGImageScript.chenge_bg_prosses = 0;
                            Sprite2DBGImageScript.instanse.QChengeBGStart();

                        }
                    }

                }
                else if (!wait_select)
                {
                    // On Ctrl release a pending wait is set to -1, so the wait branch ends it on
                    // its next pass, and the next line is fetched.
                    if (Input.GetKeyUp(KeyCode.RightControl) || Input.GetKeyUp(KeyCode.LeftControl))
                    {
                        show_msg_window = true;
                        Sprite2DBGImageScript.chenge_bg_prosses = 0;
                        show_skip = false;
                        if (waittime != 0)
                        {
                            waittime = -1;
                        }

                        GoOnReading();
                    }
                }
            }
        }

        // Tutorial wait: click or keypad Enter moves the scenario counter directly while both
        // windows stay hidden.
        if (TutoWait)
        {
            if ((Input.GetMouseButtonDown(0) || Input.GetKey(KeyCode.KeypadEnter)))
            {
                LoadScenarioScript.ShowTextNumPlus();

                show_next_text = true;
                clickbutton = false;

            }
            show_msg_window = false;
            show_name_window = false;
        }

        // While a menu is open the arrow keys work and the line shown before the choice stays on
        // screen.
        if (wait_select)
        {
            CursorControll();
            show_message = backupmes;
        }

        // The oneshot sequence keeps voices silent for its whole run.
        if (oneshot1)
        {
            CreateVoiceScript.instanse.StopVoice();
        }


        // Volumes are applied on the first frame, after every audio script has had its own Start.
        if (FirstSystem)
        {
            CreateSoundScript.instanse.ChackBGMVol(QSaveQLoadScript.instanse.BGMvol);
            CreateSeScript.instanse.ChackSEVol(QSaveQLoadScript.instanse.SEvol);
            CreateVoiceScript.instanse.ChackVoiceVol(QSaveQLoadScript.instanse.CVvol);
            FirstSystem = false;
        }

        // During a jump, a click or any key other than S and L blacks out the screen at once;
        // after 0.8 s the scene in lebelname loads and the timer is set to 1 s.
        if (acrossnow)
        {
            if (Input.GetMouseButtonDown(0) || Input.anyKeyDown && !Input.GetKey(KeyCode.S) && !Input.GetKey(KeyCode.L))
            {
                blsw = true;
                Debug.Log("GetBL1");
            }
            acrosstimer -= Time.deltaTime;

            if (acrosstimer < 0)
            {
                if (lebelname != string.Empty)
                {
                    Application.LoadLevel(lebelname);
                    acrosstimer = 1.0f;
                }
            }
        }

        // Any key, or a Ctrl release, turns the message text white again unless the name window is
        // up.
        if (Input.anyKey || Input.GetKeyUp(KeyCode.RightControl) || Input.GetKeyUp(KeyCode.LeftControl))
        {
            if (!show_name_window)
            {
                style[0].normal.textColor = new Color(1, 1, 1, 1);
            }
        }

        // Escape opens the return-to-title dialog only when nothing else is in progress; DiaReset
        // closes it.
        if (Input.GetKeyDown(KeyCode.Escape) && !DialogSwitch&& Sprite2DBGImageScript.chenge_bg_prosses == 0 && clickbuttontimer == 0)
        {
            DialogSwitch = true;
            InformationScript.instanse.LogBaclTitleMain();



        }


        // Fullscreen switches are handled first; a window resized by the user is then forced back
        // to the project size.
        ChackFullScWin();
        if (!Screen.fullScreen)
        {
            if (Screen.width != prj_sizex || Screen.height != prj_sizey)
            {
                Screen.SetResolution(prj_sizex, prj_sizey, false);
            }
        }

    }
    /// <summary>
    /// Handles a fullscreen switch over several frames, one step per call: step 0 detects it, steps
    /// 1 and 2 wait and force the windowed size, step 3 applies the final mode from oldFscreen and
    /// rebuilds the layout, step 4 returns to 0. A switch seen at frame N is applied at N+3, and
    /// the next can be seen from N+5.
    /// </summary>
    void ChackFullScWin()
    {

        if (fadecnt != 0)
        {
            fadecnt -= Time.deltaTime;
            if (fadecnt < 0) { fadecnt = 0; }
        }

        if (cfwcnt == 5)
        {
            oldFscreen = Screen.fullScreen;
            cfwcnt = 0;
        }
        else if (cfwcnt == 4)
        {
            cfwcnt = 0;
        }
        else if (cfwcnt == 3)//Unityが3回以上で実施
        {
            // Final fullscreen: windowed project size first, then fullscreen at project width or
            // height stretched to the display aspect, with offsets as in SetScreen. For 1280x720
            // on 1920x1200 this sets 1280x800 and winaspy 40.
            if (oldFscreen)
            {
                if (prj_size == 1)
                {
                    if ((Screen.currentResolution.height * 16) > (Screen.currentResolution.width * 9))
                    {
                        
                        float y = prj_sizex * Screen.currentResolution.height;
                        float w = y / Screen.currentResolution.width;

                        Screen.SetResolution(prj_sizex, prj_sizey, false);
                        Screen.SetResolution(prj_sizex, (int)w, true);

                        winaspy = (w - prj_sizey) / 2;

                    }
                    else
                    {
                        float y = prj_sizey * Screen.currentResolution.width;
                        float x = y / Screen.currentResolution.height;

                        Screen.SetResolution(prj_sizex, prj_sizey, false);
                        Screen.SetResolution((int)x, prj_sizey, true);
                        winaspx = (x - prj_sizex) / 2;
                    }
                }
                else if (prj_size == 2)
                {
                    if ((Screen.currentResolution.height * 4) > (Screen.currentResolution.width * 3))
                    {
                        float y = prj_sizex * Screen.currentResolution.height;
                        float w = y / Screen.currentResolution.width;

                        Screen.SetResolution(prj_sizex, prj_sizey, false);
                        Screen.SetResolution(prj_sizex, (int)w, true);
                        winaspy = (w - prj_sizey) / 2;

                    }
                    else
                    {
                        float y = prj_sizey * Screen.currentResolution.width;
                        float x = y / Screen.currentResolution.height;

                        Screen.SetResolution(prj_sizex, prj_sizey, false);
                        Screen.SetResolution((int)x, prj_sizey, true);
                        winaspx = (x - prj_sizex) / 2;
                    }
                }

                SetPos();


            }
            else
            {
                // Final window: project size, no letterbox offsets.
                Screen.SetResolution(prj_sizex, prj_sizey, false);

                winaspx = 0;
                winaspy = 0;

                SetPos();

            }

            cfwcnt = 4;
        }
        else if (cfwcnt == 2)//Unityが2回以上で実施
        {
            // Forces the windowed project size one frame before the final mode is applied.
            Screen.SetResolution(prj_sizex, prj_sizey, false);
            cfwcnt = 3;
        }
        else if (cfwcnt == 1)//Unityが1回以上で実施
        {
            cfwcnt = 2;

        }
        else
        {
            //「1」Unity的には1でスタート
            //0=初期位置

            if (oldFscreen != Screen.fullScreen && cfwcnt == 0)
            {

                // Switch detected: the new mode is stored and the sequence starts. Entering
                // fullscreen sets the windowed project size here; leaving it sets the letterboxed
                // fullscreen size; step 3 then applies the final mode.
                oldFscreen = Screen.fullScreen;

                cfwcnt = 1;


                if (oldFscreen==true)
                {
                    Screen.SetResolution(prj_sizex, prj_sizey, false);
                }
                else
                {

                    if (prj_size == 1)
                    {
                        if ((Screen.currentResolution.height * 16) > (Screen.currentResolution.width * 9))
                        {
                            float y = prj_sizex * Screen.currentResolution.height;
                            float w = y / Screen.currentResolution.width;
                            Screen.SetResolution(prj_sizex, prj_sizey, false);
                            Screen.SetResolution(prj_sizex, (int)w, true);
                            winaspy = (w - prj_sizey) / 2;
                        }
                        else
                        {
                            float y = prj_sizey * Screen.currentResolution.width;
                            float x = y / Screen.currentResolution.height;

                            Screen.SetResolution(prj_sizex, prj_sizey, false);
                            Screen.SetResolution((int)x, prj_sizey, true);
                            winaspx = (x - prj_sizex) / 2;
                        }

                    }

                    else if (prj_size == 2)
                    {
                        if ((Screen.currentResolution.height * 4) > (Screen.currentResolution.width * 3))
                        {
                            float y = prj_sizex * Screen.currentResolution.height;
                            float w = y / Screen.currentResolution.width;
                            Screen.SetResolution(prj_sizex, prj_sizey, false);
                            Screen.SetResolution(prj_sizex, (int)w, true);
                            winaspy = (w - prj_sizey) / 2;
                        }
                        else
                        {
                            float y = prj_sizey * Screen.currentResolution.width;
                            float x = y / Screen.currentResolution.height;

                            Screen.SetResolution(prj_sizex, prj_sizey, false);
                            Screen.SetResolution((int)x, prj_sizey, true);
                            winaspx = (x - prj_sizex) / 2;
                        }

                    }

                }
            }
        }

    }
    /// <summary>
    /// Single-call version of the same switch: on a change it applies the letterboxed fullscreen
    /// size or the windowed project size at once, rebuilds the layout with SetPos, and sets fadecnt
    /// to 1 on return to a window.
    /// </summary>
    void ChackFullScreen()
    {

        if (fadecnt != 0)
        {
            fadecnt -= Time.deltaTime;
            if (fadecnt < 0) { fadecnt = 0; }
        }

        //全画面モード判定
        if (oldFscreen != Screen.fullScreen)
        {
            oldFscreen = Screen.fullScreen;
            if (Screen.fullScreen == true)
            {
                if (prj_size == 1)
                {
                    if ((Screen.currentResolution.height * 16) > (Screen.currentResolution.width * 9))
                    {
                        float y = prj_sizex * Screen.currentResolution.height;
                        float w = y / Screen.currentResolution.width;

                        Screen.SetResolution(prj_sizex, prj_sizey, false);
                        Screen.SetResolution(prj_sizex, (int)w, true);
                        winaspy = (w - prj_sizey) / 2;

                    }
                    else
                    {
                        float y = prj_sizey * Screen.currentResolution.width;
                        float x = y / Screen.currentResolution.height;

                        Screen.SetResolution(prj_sizex, prj_sizey, false);
                        Screen.SetResolution((int)x, prj_sizey, true);
                        winaspx = (x - prj_sizex) / 2;
                    }
                }
                else if (prj_size == 2)
                {
                    if ((Screen.currentResolution.height * 4) > (Screen.currentResolution.width * 3))
                    {
                        float y = prj_sizex * Screen.currentResolution.height;
                        float w = y / Screen.currentResolution.width;

                        Screen.SetResolution(prj_sizex, prj_sizey, false);
                        Screen.SetResolution(prj_sizex, (int)w, true);
                        winaspy = (w - prj_sizey) / 2;

                    }
                    else
                    {
                        float y = prj_sizey * Screen.currentResolution.width;
                        float x = y / Screen.currentResolution.height;

                        Screen.SetResolution(prj_sizex, prj_sizey, false);
                        Screen.SetResolution((int)x, prj_sizey, true);
                        winaspx = (x - prj_sizex) / 2;
                    }
                }

                SetPos();

            }
            else
            {
                Screen.SetResolution(prj_sizex, prj_sizey, false);
                fadecnt = 1;
                winaspx = 0;
                winaspy = 0;

                SetPos();

            }
        }
    }

    /// <summary>
    /// Shortcuts for plain reading state, called only from Update's gated check.
    /// </summary>
    void KeyBoardControll()
    {

        // Save and load keys are off in TypeScene; S and L capture the thumbnail before the jump
        // starts.
        if (!TypeScene)
        {
            if (Input.GetKeyDown(KeyCode.F1)) { CallJumpQsave(); }
            if (Qloadsw && Input.GetKeyDown(KeyCode.F2)) { CallJumpQload(); }
            if (Input.GetKeyDown(KeyCode.S)) { Screenshotcap(); CallJumpSave(); }
            if (Input.GetKeyDown(KeyCode.L)) { Screenshotcap(); CallJumpLoad(); }
        }
        // A turns auto on with a 0.4 s debounce; pressing it again while auto is on is normally
        // caught earlier by Update's cancel check.
        if (Input.GetKeyDown(KeyCode.A))
        {
            if (!AutoModeSwitch)
            {
                CreateSeScript.instanse.LoadSE("sys_yes");
                Debug.Log("Auto");
                AutoModeSwitch = true;
                clickbuttontimer = 0.4f;
                btn[0] = FileLoad.LoadTexture2D("sysimage", Sys_auto_on);

            }
            else
            {
                AutoModeSwitch = false;
            }
        }
        if (Input.GetKeyDown(KeyCode.K))
        {
            if (!show_skip)
            {

                // K shows the next line in full at once: the counter moves on first, as in
                // SkipGoOnReading, and m_textPos is set to the full length.
                show_next_text = false;
                waittime = 0f;
                m_textPos = 0;

                backupmes = text;
                show_name_window = false;
                LoadScenarioScript.ShowTextNumPlus();

                text = LoadScenarioScript.GetShowText();
                text_num = LoadScenarioScript.GetShowTextLength();

                m_textPos = LoadScenarioScript.GetShowTextLength();

                CreateSeScript.instanse.LoadSE("sys_yes");
                Debug.Log("Skip");
                // The 0.4 s timer keeps skip on through the input that follows; the auto image is
                // reset because skip replaces the auto highlight.
                show_skip = true;
                clickbuttontimer = 0.4f;
                btn[1] = FileLoad.LoadTexture2D("sysimage", Sys_skip_on);
                btn[0] = FileLoad.LoadTexture2D("sysimage", Sys_auto);
            }
            else
            {
                show_skip = false;

            }
        }
        // C leaves for the config scene.
        if (Input.GetKeyDown(KeyCode.C)) { CallJumpConfig(); }

    }


    /// <summary>
    /// Leaves for config: saves the backlog and slot 99 with a thumbnail, stops reading, fades out
    /// and names the target; Update's jump timer then loads GameConfig.
    /// </summary>
    public void CallJumpConfig()
    {
        CreateSeScript.instanse.LoadSE("sys_yes");
        clickbuttontimer = 0.4f;
        btn[2] = FileLoad.LoadTexture2D("sysimage", Sys_config_on);
        QSaveQLoadScript.instanse.SaveBackLog();

        //セーブデータはとっておこうよ！
        QSaveQLoadScript.instanse.SaveGameData(99);
        Screenshotcap();
        acrossnow = true;
        stopscenario();
        // The fade's callback covers the screen black once it completes.
        FadeInOutScript.StartAlphaFade(Color.black, false, 0.5f, 0.1f, () => { blsw = true; });

        lebelname = "GameConfig";

    }

    /// <summary>
    /// Quick save to slot 0, which makes quick load available.
    /// </summary>
    public void CallJumpQsave()
    {
        CreateSeScript.instanse.LoadSE("sys_yes");
        clickbuttontimer = 0.4f;
        QSaveQLoadScript.instanse.SaveGameData(0);

        Qloadsw = true;
    }
    /// <summary>
    /// Loads quick slot 0 and reloads GameMain; the preferences set here make the new StartSystem
    /// take its LoadScene branch with base LoadGame.
    /// </summary>
    public void CallJumpQload()
    {
        CreateSeScript.instanse.LoadSE("sys_yes");
        clickbuttontimer = 0.4f;

        wait_select = false;
        AutoModeSwitch = false;

        QSaveQLoadScript.instanse.LoadPageLoad(0);

        PlayerPrefs.SetString("from", "LoadScene");
        PlayerPrefs.SetString("base", "LoadGame");

        acrossnow = true;
        stopscenario();
        FadeInOutScript.StartAlphaFade(Color.black, false, 0.3f, 0.3f, () => { blsw = true; });
        lebelname = "GameMain";
    }

    /// <summary>
    /// Saves slot 99 and the backlog, then jumps to the save scene; the thumbnail comes from the
    /// caller.
    /// </summary>
    public void CallJumpSave()
    {
        CreateSeScript.instanse.LoadSE("sys_yes");
        clickbuttontimer = 0.4f;
        QSaveQLoadScript.instanse.SaveGameData(99);
        QSaveQLoadScript.instanse.SaveBackLog();

        acrossnow = true;
        stopscenario();
        FadeInOutScript.StartAlphaFade(Color.black, false, 0.3f, 0.3f, () => { blsw = true; Debug.Log("GetBL2");  });
        lebelname = "SaveScene";
        Resources.UnloadUnusedAssets();
    }

    /// <summary>
    /// Same as CallJumpSave but jumps to the load scene.
    /// </summary>
    public void CallJumpLoad()
    {
        CreateSeScript.instanse.LoadSE("sys_yes");
        clickbuttontimer = 0.4f;
        QSaveQLoadScript.instanse.SaveGameData(99);
        QSaveQLoadScript.instanse.SaveBackLog();

        acrossnow = true;
        stopscenario();
        FadeInOutScript.StartAlphaFade(Color.black, false, 0.3f, 0.3f, () => { blsw = true; Debug.Log("GetBL3"); });
        lebelname = "LoadScene";
        Resources.UnloadUnusedAssets();
    }

    /// <summary>
    /// Arrow keys move a highlight through the choices and Enter picks one. Down stops at the last
    /// row of the menu: row 2, 3, 4 or 6 for jumpstg[0] "5", "7", "9" or "13". Up from no highlight
    /// starts at row 1.
    /// </summary>
    private void CursorControll()
    {

        if (Input.GetKeyDown(KeyCode.UpArrow))
        {
            if (CursorNum == 0) { CursorNum = 1; }
            else if (CursorNum == 2) { CursorNum = 1; }
            else if (CursorNum == 3) { CursorNum = 2; }
            else if (CursorNum == 4) { CursorNum = 3; }
            else if (CursorNum == 5) { CursorNum = 4; }
            else if (CursorNum == 6) { CursorNum = 5; }
        }
        else if (Input.GetKeyDown(KeyCode.DownArrow))
        {
            if (CursorNum == 0) { CursorNum = 1; }
            else if (CursorNum == 1) { CursorNum = 2; }
            else if (CursorNum == 2 && (jumpstg[0] == "7" || jumpstg[0] == "9" || jumpstg[0] == "13")) { CursorNum = 3; }
            else if (CursorNum == 3 && (jumpstg[0] == "9" || jumpstg[0] == "13")) { CursorNum = 4; }
            else if (CursorNum == 4 && jumpstg[0] == "13") { CursorNum = 5; }
            else if (CursorNum == 5 && jumpstg[0] == "13") { CursorNum = 6; }
        }
        else if (Input.GetKeyDown(KeyCode.Return) || Input.GetKey(KeyCode.KeypadEnter))
        {

            // Row n jumps to jumpstg[2n-1], the same target as the n-th mouse button; with no row
            // highlighted, Enter does nothing.
            if (CursorNum == 1)
            {
                clickbutton = true;
                wait_select = false;
                stop_scenario = false;
                LoadScenarioScript.SenarioJump(jumpstg[1]);
                CallClick();
            }
            else if (CursorNum == 2)
            {
                clickbutton = true;
                wait_select = false;
                stop_scenario = false;
                LoadScenarioScript.SenarioJump(jumpstg[3]);
                CallClick();
            }
            else if (CursorNum == 3)
            {
                clickbutton = true;
                wait_select = false;
                stop_scenario = false;
                LoadScenarioScript.SenarioJump(jumpstg[5]);
                CallClick();
            }
            else if (CursorNum == 4)
            {
                clickbutton = true;
                wait_select = false;
                stop_scenario = false;
                LoadScenarioScript.SenarioJump(jumpstg[7]);
                CallClick();
            }
            else if (CursorNum == 5)
            {
                clickbutton = true;
                wait_select = false;
                stop_scenario = false;
                LoadScenarioScript.SenarioJump(jumpstg[9]);
                CallClick();
            }
            else if (CursorNum == 6)
            {
                clickbutton = true;
                wait_select = false;
                stop_scenario = false;
                LoadScenarioScript.SenarioJump(jumpstg[11]);
                CallClick();
            }
        }
    }

    /// <summary>
    /// Core advance: keeps the old line in backupmes, moves the scenario counter, fetches the new
    /// text and length, and restarts typing from 0 by clearing show_next_text. A second call before
    /// the next Update does nothing.
    /// </summary>
    public void GoOnReading()
    {
        if (SkipOnoneturn == 0)
        {

            show_next_text = false;
            m_textPos = 0;

            backupmes = text;
            LoadScenarioScript.ShowTextNumPlus();

            text = LoadScenarioScript.GetShowText();
            text_num = LoadScenarioScript.GetShowTextLength();
        }
        SkipOnoneturn = 1;
    }

    /// <summary>
    /// Same fetch as GoOnReading but shows the line in full at once, cancels any pause and hides
    /// the name window until ShowName is called again.
    /// </summary>
    private void SkipGoOnReading()
    {
        if (SkipOnoneturn == 0)
        {
            show_name_window = false;
            waittime = 0f;
            show_next_text = false;
            m_textPos = 0;

            backupmes = text;
            LoadScenarioScript.ShowTextNumPlus();

            text = LoadScenarioScript.GetShowText();
            text_num = LoadScenarioScript.GetShowTextLength();

            m_textPos = LoadScenarioScript.GetShowTextLength();

            show_message = text;

        }
        SkipOnoneturn = 1;
    }

    /// <summary>
    /// Closes the Escape dialog with a 0.1 s debounce so the closing click is not read as input.
    /// </summary>
    public void DiaReset()
    {
        DialogSwitch = false;
        clickbuttontimer = 0.1f;
    }
    /// <summary>
    /// While true Update ignores reading input and Escape, and OnGUI draws the buttons as plain
    /// pictures.
    /// </summary>
    public bool DialogSwitch;



    /// <summary>
    /// Writes thumbnail99.png to the save folder, the same number as the slot 99 saves made before
    /// each jump.
    /// </summary>
    public void Screenshotcap()
    {
        Debug.Log("Screenshotcap");
        Application.CaptureScreenshot(FileLoad.SavePath()+"/thumbnail99.png");
    }

    /// <summary>
    /// Runs at the end of each OnGUI pass and reads GUI.tooltip, the tooltip of the control under
    /// the pointer in this pass. OnGUI can run several times per frame, so hosw and timecount move
    /// per pass.
    /// </summary>
    void HoverChack()
    {
        hover = GUI.tooltip;

        if (hover != string.Empty)
        {

            // Any hover restarts the pass count and the 0.3 s revert delay.
            hosw = 0;
            timecount = 0.3f;

            // Only the hovered id gets nowflg 1; where nowflg differs from didflg the image or
            // colour changes once and the hover sound plays on entry.
            if (show_msg_window && Sprite2DBGImageScript.chenge_bg_prosses == 0)
            {

                if (hover == "1") { nowflg[1] = 1; } else { nowflg[1] = 0; }
                if (hover == "2") { nowflg[2] = 1; } else { nowflg[2] = 0; }
                if (hover == "3") { nowflg[3] = 1; } else { nowflg[3] = 0; }
                if (hover == "4") { nowflg[4] = 1; } else { nowflg[4] = 0; }
                if (hover == "5") { nowflg[5] = 1; } else { nowflg[5] = 0; }
                if (hover == "6") { nowflg[6] = 1; } else { nowflg[6] = 0; }
                if (hover == "7") { nowflg[7] = 1; } else { nowflg[7] = 0; }
                if (hover == "8") { nowflg[8] = 1; } else { nowflg[8] = 0; }
                if (hover == "9") { nowflg[9] = 1; } else { nowflg[9] = 0; }
                if (hover == "10") { nowflg[10] = 1; } else { nowflg[10] = 0; }
                if (hover == "11") { nowflg[11] = 1; } else { nowflg[11] = 0; }
                if (hover == "12") { nowflg[12] = 1; } else { nowflg[12] = 0; }
                if (hover == "13") { nowflg[13] = 1; } else { nowflg[13] = 0; }
                if (hover == "14") { nowflg[14] = 1; } else { nowflg[14] = 0; }
                if (hover == "15") { nowflg[15] = 1; } else { nowflg[15] = 0; }
                if (hover == "16") { nowflg[16] = 1; } else { nowflg[16] = 0; }

                if (hover == "31") { nowflg[31] = 1; } else { nowflg[31] = 0; }
                if (hover == "32") { nowflg[32] = 1; } else { nowflg[32] = 0; }
                if (hover == "33") { nowflg[33] = 1; } else { nowflg[33] = 0; }
                if (hover == "34") { nowflg[34] = 1; } else { nowflg[34] = 0; }
                if (hover == "35") { nowflg[35] = 1; } else { nowflg[35] = 0; }
                if (hover == "36") { nowflg[36] = 1; } else { nowflg[36] = 0; }
                if (hover == "37") { nowflg[37] = 1; } else { nowflg[37] = 0; }

                // Auto and skip keep their _on image while their mode is active.
                if (nowflg[1] != didflg[1] && !AutoModeSwitch)
                {
                    didflg[1] = nowflg[1];

                    if (hover == "1")
                    {
                        btn[0] = FileLoad.LoadTexture2D("sysimage", Sys_auto_on);
                        CreateSeScript.instanse.LoadSE("sys_over");
                    }
                    else { btn[0] = FileLoad.LoadTexture2D("sysimage", Sys_auto); }
                }
                if (nowflg[2] != didflg[2] && !show_skip)
                {
                    didflg[2] = nowflg[2];

                    if (hover == "2")
                    {
                        btn[1] = FileLoad.LoadTexture2D("sysimage", Sys_skip_on);
                        CreateSeScript.instanse.LoadSE("sys_over");
                    }
                    else { btn[1] = FileLoad.LoadTexture2D("sysimage", Sys_skip); }
                }
                if (nowflg[3] != didflg[3])
                {
                    didflg[3] = nowflg[3];

                    if (hover == "3")
                    {
                        btn[2] = FileLoad.LoadTexture2D("sysimage", Sys_config_on);
                        CreateSeScript.instanse.LoadSE("sys_over");
                    }
                    else { btn[2] = FileLoad.LoadTexture2D("sysimage", Sys_config); }
                }
                if (nowflg[4] != didflg[4])
                {
                    didflg[4] = nowflg[4];

                    if (hover == "4")
                    {
                        btn[3] = FileLoad.LoadTexture2D("sysimage", Sys_qsave_on);
                        CreateSeScript.instanse.LoadSE("sys_over");
                    }
                    else { btn[3] = FileLoad.LoadTexture2D("sysimage", Sys_qsave); }
                }
                if (nowflg[5] != didflg[5])
                {
                    didflg[5] = nowflg[5];

                    if (hover == "5")
                    {
                        btn[4] = FileLoad.LoadTexture2D("sysimage", Sys_qload_on);
                        CreateSeScript.instanse.LoadSE("sys_over");
                    }
                    else { btn[4] = FileLoad.LoadTexture2D("sysimage", Sys_qload); }
                }
                if (nowflg[6] != didflg[6])
                {
                    didflg[6] = nowflg[6];

                    if (hover == "6")
                    {
                        btn[5] = FileLoad.LoadTexture2D("sysimage", Sys_save_on);
                        CreateSeScript.instanse.LoadSE("sys_over");
                    }
                    else { btn[5] = FileLoad.LoadTexture2D("sysimage", Sys_save); }
                }
                if (nowflg[7] != didflg[7])
                {
                    didflg[7] = nowflg[7];

                    if (hover == "7")
                    {
                        btn[6] = FileLoad.LoadTexture2D("sysimage", Sys_load_on);
                        CreateSeScript.instanse.LoadSE("sys_over");
                    }
                    else { btn[6] = FileLoad.LoadTexture2D("sysimage", Sys_load); }
                }
                if (nowflg[8] != didflg[8])
                {
                    didflg[8] = nowflg[8];

                    if (hover == "8")
                    {
                        btn[7] = FileLoad.LoadTexture2D("sysimage", "winoff_on");
                        CreateSeScript.instanse.LoadSE("sys_over");
                    }
                    else { btn[7] = FileLoad.LoadTexture2D("sysimage", "winoff_"); }
                }

                if (nowflg[9] != didflg[9])
                {
                    didflg[9] = nowflg[9];

                    if (hover == "9")
                    {
                        btn[9] = FileLoad.LoadTexture2D("sysimage", "Sys_log_on");
                        CreateSeScript.instanse.LoadSE("sys_over");
                    }
                    else { btn[9] = FileLoad.LoadTexture2D("sysimage", "Sys_log"); }
                }
                if (nowflg[10] != didflg[10])
                {
                    didflg[10] = nowflg[10];

                    if (hover == "10")
                    {
                        btn[10] = FileLoad.LoadTexture2D("sysimage", "Sys_repeat_on");
                        CreateSeScript.instanse.LoadSE("sys_over");
                    }
                    else { btn[10] = FileLoad.LoadTexture2D("sysimage", "Sys_repeat"); }
                }


                // Choice ids 11-16 light rows 0-5 red; OCR first clears the keyboard cursor and
                // the other rows.
                if (nowflg[11] != didflg[11])
                {
                    didflg[11] = nowflg[11];
                    if (hover == "11") { OCR(); selectstyle[0].normal.textColor = Color.red; } else { selectstyle[0].normal.textColor = Color.white; }
                }
                if (nowflg[12] != didflg[12])
                {
                    didflg[12] = nowflg[12];
                    if (hover == "12") {OCR(); selectstyle[1].normal.textColor = Color.red; } else { selectstyle[1].normal.textColor = Color.white; }
                }
                if (nowflg[13] != didflg[13])
                {
                    didflg[13] = nowflg[13];
                    if (hover == "13") { OCR(); selectstyle[2].normal.textColor = Color.red; } else { selectstyle[2].normal.textColor = Color.white; }
                }
                if (nowflg[14] != didflg[14])
                {
                    didflg[14] = nowflg[14];
                    if (hover == "14") { OCR(); selectstyle[3].normal.textColor = Color.red; } else { selectstyle[3].normal.textColor = Color.white; }
                }
                if (nowflg[15] != didflg[15])
                {
                    didflg[15] = nowflg[15];
                    if (hover == "15") { OCR(); selectstyle[4].normal.textColor = Color.red; } else { selectstyle[4].normal.textColor = Color.white; }
                }

                if (nowflg[16] != didflg[16])
                {
                    didflg[16] = nowflg[16];
                    if (hover == "16") { OCR(); selectstyle[5].normal.textColor = Color.red; } else { selectstyle[5].normal.textColor = Color.white; }
                }

                // Picture-menu ids 31-37 swap the hovered image to its _on version after OCS
                // resets all of them.
                if (nowflg[31] != didflg[31])
                {
                    didflg[31] = nowflg[31];
                    if (hover == "31") { OCS(); s2d[1] = FileLoad.LoadTexture2D("sysimage", "c_yukino_on"); }
                }

                if (nowflg[32] != didflg[32])
                {
                    didflg[32] = nowflg[32];
                    if (hover == "32") { OCS(); s2d[2] = FileLoad.LoadTexture2D("sysimage", "c_kozue_on"); }
                }
                if (nowflg[33] != didflg[33])
                {
                    didflg[33] = nowflg[33];
                    if (hover == "33") { OCS(); s2d[3] = FileLoad.LoadTexture2D("sysimage", "c_mio_on"); }
                }
                if (nowflg[34] != didflg[34])
                {
                    didflg[34] = nowflg[34];
                    if (hover == "34") { OCS(); s2d[4] = FileLoad.LoadTexture2D("sysimage", "c_haru_on"); }
                }
                if (nowflg[35] != didflg[35])
                {
                    didflg[35] = nowflg[35];
                    if (hover == "35") { OCS(); s2d[5] = FileLoad.LoadTexture2D("sysimage", "c_kanon_on"); }
                }
                if (nowflg[36] != didflg[36])
                {
                    didflg[36] = nowflg[36];
                    if (hover == "36") { OCS(); s2d[6] = FileLoad.LoadTexture2D("sysimage", "c_riko_on"); }
                }

                if (nowflg[37] != didflg[37])
                {
                    didflg[37] = nowflg[37];
                    if (hover == "37") { OCS(); s2d[7] = FileLoad.LoadTexture2D("sysimage", "c_kouhani_on"); }
                }

            }
        }
        else
        {
            // No hover: count passes for Update's hosw test; when timecount runs out (0.3 s after
            // the last hover, then every 1 s) every highlight still on is reverted.
            hosw += 1;
            timecount -= Time.deltaTime;
            if (timecount < 0)
            {
                timecount = 1;

                if (didflg[1] == 1 && !AutoModeSwitch)
                {
                    nowflg[1] = 0; didflg[1] = 0;
                    btn[0] = FileLoad.LoadTexture2D("sysimage", Sys_auto);
                }
                if (didflg[2] == 1 && !show_skip)
                {
                    nowflg[2] = 0; didflg[2] = 0;
                    btn[1] = FileLoad.LoadTexture2D("sysimage", Sys_skip);
                }
                if (didflg[3] == 1)
                {
                    nowflg[3] = 0; didflg[3] = 0;
                    btn[2] = FileLoad.LoadTexture2D("sysimage", Sys_config);
                }
                if (didflg[4] == 1)
                {
                    nowflg[4] = 0; didflg[4] = 0;
                    btn[3] = FileLoad.LoadTexture2D("sysimage", Sys_qsave);
                }
                if (didflg[5] == 1)
                {
                    nowflg[5] = 0; didflg[5] = 0;
                    btn[4] = FileLoad.LoadTexture2D("sysimage", Sys_qload);
                }
                if (didflg[6] == 1)
                {
                    nowflg[6] = 0; didflg[6] = 0;
                    btn[5] = FileLoad.LoadTexture2D("sysimage", Sys_save);
                }
                if (didflg[7] == 1)
                {
                    nowflg[7] = 0; didflg[7] = 0;
                    btn[6] = FileLoad.LoadTexture2D("sysimage", Sys_load);
                }
                if (didflg[8] == 1)
                {
                    nowflg[8] = 0; didflg[8] = 0;
                    btn[7] = FileLoad.LoadTexture2D("sysimage", "winoff_");
                }
                if (didflg[9] == 1)
                {
                    nowflg[9] = 0; didflg[9] = 0;
                    btn[9] = FileLoad.LoadTexture2D("sysimage", "Sys_log");
                }
                if (didflg[10] == 1)
                {
                    nowflg[10] = 0; didflg[10] = 0;
                    btn[10] = FileLoad.LoadTexture2D("sysimage", "Sys_repeat");
                }


                if (didflg[11] == 1)
                {
                    nowflg[11] = 0;
                    didflg[11] = 0;
                    selectstyle[0].normal.textColor = Color.white;
                }
                if (didflg[12] == 1)
                {
                    nowflg[12] = 0;
                    didflg[12] = 0;
                    selectstyle[1].normal.textColor = Color.white;
                }
                if (didflg[13] == 1)
                {
                    nowflg[13] = 0;
                    didflg[13] = 0;
                    selectstyle[2].normal.textColor = Color.white;
                }
                if (didflg[14] == 1)
                {
                    nowflg[14] = 0;
                    didflg[14] = 0;
                    selectstyle[3].normal.textColor = Color.white;
                }
                if (didflg[15] == 1)
                {
                    nowflg[15] = 0;
                    didflg[15] = 0;
                    selectstyle[4].normal.textColor = Color.white;
                }

                if (didflg[16] == 1)
                {
                    nowflg[16] = 0;
                    didflg[16] = 0;
                    selectstyle[5].normal.textColor = Color.white;
                }

                if (didflg[31] == 1)
                {
                    nowflg[31] = 0;
                    didflg[31] = 0;
                    s2d[1] = FileLoad.LoadTexture2D("sysimage", "c_yukino");
                }
                if (didflg[32] == 1)
                {
                    nowflg[32] = 0;
                    didflg[32] = 0;
                    s2d[2] = FileLoad.LoadTexture2D("sysimage", "c_kozue");
                }
                if (didflg[33] == 1)
                {
                    nowflg[33] = 0;
                    didflg[33] = 0;
                    s2d[3] = FileLoad.LoadTexture2D("sysimage", "c_mio");
                }
                if (didflg[34] == 1)
                {
                    nowflg[34] = 0;
                    didflg[34] = 0;
                    s2d[4] = FileLoad.LoadTexture2D("sysimage", "c_haru");
                }
                if (didflg[35] == 1)
                {
                    nowflg[35] = 0;
                    didflg[35] = 0;
                    s2d[5] = FileLoad.LoadTexture2D("sysimage", "c_kanon");
                }
                if (didflg[36] == 1)
                {
                    nowflg[36] = 0;
                    didflg[36] = 0;
                    s2d[6] = FileLoad.LoadTexture2D("sysimage", "c_riko");
                }
                if (didflg[37] == 1)
                {
                    nowflg[37] = 0;
                    didflg[37] = 0;
                    s2d[7] = FileLoad.LoadTexture2D("sysimage", "c_kouhani");
                }

            }

            // With no pointer over a choice, the keyboard cursor row is red and the rest white.
            if (CursorNum != 0)
            {
                if (CursorNum == 1) { selectstyle[0].normal.textColor = Color.red; }
                else { selectstyle[0].normal.textColor = Color.white; }

                if (CursorNum == 2) { selectstyle[1].normal.textColor = Color.red; }
                else { selectstyle[1].normal.textColor = Color.white; }

                if (CursorNum == 3) { selectstyle[2].normal.textColor = Color.red; }
                else { selectstyle[2].normal.textColor = Color.white; }

                if (CursorNum == 4) { selectstyle[3].normal.textColor = Color.red; }
                else { selectstyle[3].normal.textColor = Color.white; }

                if (CursorNum == 5) { selectstyle[4].normal.textColor = Color.red; }
                else { selectstyle[4].normal.textColor = Color.white; }

                if (CursorNum == 6) { selectstyle[5].normal.textColor = Color.red; }
                else { selectstyle[5].normal.textColor = Color.white; }

            }


        }
    }

    /// <summary>
    /// Hands the highlight from keyboard to mouse: clears the cursor and whitens all six rows
    /// before the hovered row turns red.
    /// </summary>
    void OCR()
    {
        CreateSeScript.instanse.LoadSE("sys_over");
        CursorNum = 0;
        selectstyle[0].normal.textColor = Color.white;
        selectstyle[1].normal.textColor = Color.white;
        selectstyle[2].normal.textColor = Color.white;
        selectstyle[3].normal.textColor = Color.white;
        selectstyle[4].normal.textColor = Color.white;
        selectstyle[5].normal.textColor = Color.white;
    }

    /// <summary>
    /// Puts every picture button back to its normal image and clears the cursor before the hovered
    /// one is highlighted.
    /// </summary>
    void OCS()
    {
        CreateSeScript.instanse.LoadSE("sys_over");
        CursorNum = 0;
        s2d[1] = FileLoad.LoadTexture2D("sysimage", "c_yukino");
        s2d[2] = FileLoad.LoadTexture2D("sysimage", "c_kozue");
        s2d[3] = FileLoad.LoadTexture2D("sysimage", "c_mio");
        s2d[4] = FileLoad.LoadTexture2D("sysimage", "c_haru");
        s2d[5] = FileLoad.LoadTexture2D("sysimage", "c_kanon");
        s2d[6] = FileLoad.LoadTexture2D("sysimage", "c_riko");
        s2d[7] = FileLoad.LoadTexture2D("sysimage", "c_kouhani");
    }

    /// <summary>
    /// Draws the windows, text, buttons, choices and black bars from the state Update sets, and
    /// handles button clicks; it ends with HoverChack reading this pass's tooltip.
    /// </summary>
    void OnGUI()
    {
        // Sets the draw order of this script's GUI against other OnGUI scripts.
        GUI.depth = 2;
        // Nothing of the window is drawn while hidden or while a background change runs.
        if (show_msg_window && Sprite2DBGImageScript.chenge_bg_prosses == 0)
        {

            GUI.DrawTexture(new Rect(pos[0].x, pos[0].y, t2d[0].width, t2d[0].height), t2d[0]);

            // メッセージウィンドウ　メッセージ表示
            GUI.Label(new Rect(pos[0].x + msw_margin[0] + 1, pos[0].y + msw_margin[1], t2d[0].width - msw_margin[2], t2d[0].height - msw_margin[3]), show_message, style[2]);
            GUI.Label(new Rect(pos[0].x + msw_margin[0] - 1, pos[0].y + msw_margin[1], t2d[0].width - msw_margin[2], t2d[0].height - msw_margin[3]), show_message, style[2]);
            GUI.Label(new Rect(pos[0].x + msw_margin[0], pos[0].y + msw_margin[1] + 1, t2d[0].width - msw_margin[2], t2d[0].height - msw_margin[3]), show_message, style[2]);
            GUI.Label(new Rect(pos[0].x + msw_margin[0], pos[0].y + msw_margin[1] - 1, t2d[0].width - msw_margin[2], t2d[0].height - msw_margin[3]), show_message, style[2]);
            // White text drawn last, so the four black copies shifted one pixel left, right, down
            // and up form an outline.
            GUI.Label(new Rect(pos[0].x + msw_margin[0], pos[0].y + msw_margin[1], t2d[0].width - msw_margin[2], t2d[0].height - msw_margin[3]), show_message, style[0]);

            // Name labels use the same outline scheme with the name styles.
            if (show_name_window)
            {
                // メッセージウィンドウ　お名前表示

                GUI.DrawTexture(new Rect(pos[1].x, pos[1].y, t2d[1].width, t2d[1].height), t2d[1]);

                GUI.Label(new Rect(pos[1].x + naw_margin[0] + 1, pos[1].y + naw_margin[1], t2d[1].width - naw_margin[2], t2d[1].height - naw_margin[2]), show_name, style[3]);
                GUI.Label(new Rect(pos[1].x + naw_margin[0] - 1, pos[1].y + naw_margin[1], t2d[1].width - naw_margin[2], t2d[1].height - naw_margin[2]), show_name, style[3]);
                GUI.Label(new Rect(pos[1].x + naw_margin[0], pos[1].y + naw_margin[1] + 1, t2d[1].width - naw_margin[2], t2d[1].height - naw_margin[2]), show_name, style[3]);
                GUI.Label(new Rect(pos[1].x + naw_margin[0], pos[1].y + naw_margin[1] - 1, t2d[1].width - naw_margin[2], t2d[1].height - naw_margin[2]), show_name, style[3]);
                GUI.Label(new Rect(pos[1].x + naw_margin[0], pos[1].y + naw_margin[1], t2d[1].width - naw_margin[2], t2d[1].height - naw_margin[2]), show_name, style[1]);
            }

            // Hovering one of the first ten button ids shows its caption for 1 s; ids 11 and above
            // are choices and show none.
            if (hover != string.Empty)
            {
                int hovers = int.Parse(hover);
                if (hovers < 11)
                {
                    WardCounter = 1;
                    WardNumber = hovers + 10;
                }
            }

            if (WardCounter > 0)
            {
                WardCounter -= Time.deltaTime;
                GUI.DrawTexture(new Rect(bpos[15].x, bpos[15].y, btn[WardNumber].width, btn[WardNumber].height), btn[WardNumber]);
            }

            // The window-off button works even during the debounce; hovering it (tooltip "8") also
            // shows its help image.
            if (GUI.Button(new Rect(bpos[7].x, bpos[7].y, btn[7].width, btn[7].height), new GUIContent(btn[7], "8"), Buttonstyle))
            {
                show_msg_window = !show_msg_window;
                ChengeActive(show_msg_window);
            }

            // line_num is always below 40 here; frame 39 draws the transparent image while a line
            // types.
            if (line_num < 40) { GUI.DrawTexture(new Rect(bpos[9].x, bpos[9].y, t_line[0].width, t_line[0].height), t_line[line_num]); }

            // Buttons are clickable only with no debounce and no dialog; otherwise the else branch
            // draws them as pictures.
            if ((clickbuttontimer == 0)&& !DialogSwitch)
            {
                // The mouse-up test makes the action fire on release, and clickbutton keeps Update
                // from reading the same click as an advance. This button only turns auto on;
                // turning it off is left to Update's cancel check.
                if (GUI.Button(new Rect(bpos[0].x, bpos[0].y, btn[0].width, btn[0].height), new GUIContent(btn[0], "1"), Buttonstyle))
                {
                    clickbutton = true;
                    if (Input.GetMouseButtonUp(0))
                    {
                        if (!AutoModeSwitch)
                        {
                            CreateSeScript.instanse.LoadSE("sys_yes");
                            Debug.Log("Auto");
                            AutoModeSwitch = true;
                            clickbutton = true;
                            clickbuttontimer = 1.0f;
                            btn[0] = FileLoad.LoadTexture2D("sysimage", Sys_auto_on);
                        }
                    }
                }
                // Skip from the button also resets the auto image; the 1 s debounce keeps skip on
                // through the next input.
                if (GUI.Button(new Rect(bpos[1].x, bpos[1].y, btn[1].width, btn[1].height), new GUIContent(btn[1], "2"), Buttonstyle))
                {
                    clickbutton = true;
                    if (Input.GetMouseButtonUp(0))
                    {
                        CreateSeScript.instanse.LoadSE("sys_yes");
                        Debug.Log("Skip");
                        show_skip = true;
                        clickbutton = true;
                        clickbuttontimer = 1.0f;
                        btn[1] = FileLoad.LoadTexture2D("sysimage", Sys_skip_on);
                        btn[0] = FileLoad.LoadTexture2D("sysimage", Sys_auto);
                    }
                }
                // Same sequence as CallJumpConfig with a 0.3 s fade and a 1 s debounce.
                if (GUI.Button(new Rect(bpos[2].x, bpos[2].y, btn[2].width, btn[2].height), new GUIContent(btn[2], "3"), Buttonstyle))
                {
                    clickbutton = true;
                    if (Input.GetMouseButtonUp(0))
                    {
                        CreateSeScript.instanse.LoadSE("sys_yes");
                        clickbutton = true;
                        clickbuttontimer = 1.0f;
                        btn[2] = FileLoad.LoadTexture2D("sysimage", Sys_config_on);


                        //クイックセーブを作る、スクリーンショットを取る
                        QSaveQLoadScript.instanse.SaveBackLog();

                        QSaveQLoadScript.instanse.SaveGameData(99);
                        Screenshotcap();

                        acrossnow = true;
                        stopscenario();
                        FadeInOutScript.StartAlphaFade(Color.black, false, 0.3f, 0.3f, () => { blsw = true; });

                        lebelname = "GameConfig";

                    }
                }

                // In TypeScene the save and load buttons are pictures only, and the log and repeat
                // buttons, inside the else branch, are not drawn at all.
                if (TypeScene)
                {
                    GUI.DrawTexture(new Rect(bpos[3].x, bpos[3].y, btn[3].width, btn[3].height), btn[3]);
                    GUI.DrawTexture(new Rect(bpos[4].x, bpos[4].y, btn[4].width, btn[4].height), btn[4]);
                    GUI.DrawTexture(new Rect(bpos[5].x, bpos[5].y, btn[5].width, btn[5].height), btn[5]);
                    GUI.DrawTexture(new Rect(bpos[6].x, bpos[6].y, btn[6].width, btn[6].height), btn[6]);
                }
                else
                {
                    // Quick save to slot 0, same as F1.
                    if (GUI.Button(new Rect(bpos[3].x, bpos[3].y, btn[3].width, btn[3].height), new GUIContent(btn[3], "4"), Buttonstyle))
                    {
                        clickbutton = true;
                        if (Input.GetMouseButtonUp(0))
                        {
                            CreateSeScript.instanse.LoadSE("sys_yes");
                            clickbutton = true;
                            clickbuttontimer = 1.0f;
                            QSaveQLoadScript.instanse.SaveGameData(0);

                            Qloadsw = true;
                        }
                    }
                    // The button reacts only once a quick save exists.
                    if (GUI.Button(new Rect(bpos[4].x, bpos[4].y, btn[4].width, btn[4].height), new GUIContent(btn[4], "5"), Buttonstyle))
                    {
                        clickbutton = true;
                        if (Qloadsw && Input.GetMouseButtonUp(0))
                        {
                            CreateSeScript.instanse.LoadSE("sys_yes");
                            clickbutton = true;
                            clickbuttontimer = 1.0f;

                            wait_select = false;
                            AutoModeSwitch = false;
                            QSaveQLoadScript.instanse.LoadPageLoad(0);

                            PlayerPrefs.SetString("from", "LoadScene");
                            PlayerPrefs.SetString("base", "LoadGame");

                            acrossnow = true;
                            stopscenario();
                            FadeInOutScript.StartAlphaFade(Color.black, false, 0.3f, 0.3f, () => { blsw = true; });
                            lebelname = "GameMain";

                        }
                    }
                    if (GUI.Button(new Rect(bpos[5].x, bpos[5].y, btn[5].width, btn[5].height), new GUIContent(btn[5], "6"), Buttonstyle))
                    {
                        clickbutton = true;
                        if (Input.GetMouseButtonUp(0))
                        {
                            CreateSeScript.instanse.LoadSE("sys_yes");
                            clickbutton = true;
                            clickbuttontimer = 1.0f;

                            QSaveQLoadScript.instanse.SaveGameData(99);

                            QSaveQLoadScript.instanse.SaveBackLog();
                            Screenshotcap();

                            acrossnow = true;
                            stopscenario();
                            FadeInOutScript.StartAlphaFade(Color.black, false, 0.3f, 0.3f, () => { blsw = true; });
                            lebelname = "SaveScene";
                            Resources.UnloadUnusedAssets();
                        }
                    }
                    if (GUI.Button(new Rect(bpos[6].x, bpos[6].y, btn[6].width, btn[6].height), new GUIContent(btn[6], "7"), Buttonstyle))
                    {
                        clickbutton = true;
                        if (Input.GetMouseButtonUp(0))
                        {
                            CreateSeScript.instanse.LoadSE("sys_yes");
                            clickbutton = true;
                            clickbuttontimer = 1.0f;
                            QSaveQLoadScript.instanse.SaveGameData(99);
                            QSaveQLoadScript.instanse.SaveBackLog();
                            Screenshotcap();

                            acrossnow = true;
                            stopscenario();
                            FadeInOutScript.StartAlphaFade(Color.black, false, 0.3f, 0.3f, () => { blsw = true; });
                            lebelname = "LoadScene";
                            Resources.UnloadUnusedAssets();
                        }
                    }

                    // Log button at bpos[10] with image 9; repeat at bpos[11] with image 10; the
                    // tooltips match HoverChack's ids 9 and 10.
                    if (GUI.Button(new Rect(bpos[10].x, bpos[10].y, btn[9].width, btn[9].height), new GUIContent(btn[9], "9"), Buttonstyle))
                    {
                        clickbutton = true;
                        if (Input.GetMouseButtonUp(0))
                        {
                            CreateSeScript.instanse.LoadSE("sys_yes");
                            clickbutton = true;
                            clickbuttontimer = 1.0f;
                            CreateScrollViewGUIScript.instanse.CallScroll();
                        }
                    }

                    if (GUI.Button(new Rect(bpos[11].x, bpos[11].y, btn[10].width, btn[10].height), new GUIContent(btn[10], "10"), Buttonstyle))
                    {
                        clickbutton = true;
                        if (Input.GetMouseButtonUp(0))
                        {
                            CreateSeScript.instanse.LoadSE("sys_yes");
                            clickbutton = true;
                            clickbuttontimer = 1.0f;
                            CreateVoiceScript.instanse.RePlayVoice();
                        }
                    }

                }

                // Help image placed above the window-off button, its right part over it.
                if (GUI.tooltip == "8")
                { GUI.DrawTexture(new Rect(bpos[7].x - btn[8].width + 30, bpos[7].y - btn[8].height, btn[8].width, btn[8].height), btn[8]); }
            }
            else
            {
                // Inactive state: the same buttons as pictures with no click handling.
                GUI.DrawTexture(new Rect(bpos[0].x, bpos[0].y, btn[0].width, btn[0].height), btn[0]);
                GUI.DrawTexture(new Rect(bpos[1].x, bpos[1].y, btn[1].width, btn[1].height), btn[1]);
                GUI.DrawTexture(new Rect(bpos[2].x, bpos[2].y, btn[2].width, btn[2].height), btn[2]);
                GUI.DrawTexture(new Rect(bpos[3].x, bpos[3].y, btn[3].width, btn[3].height), btn[3]);
                GUI.DrawTexture(new Rect(bpos[4].x, bpos[4].y, btn[4].width, btn[4].height), btn[4]);
                GUI.DrawTexture(new Rect(bpos[5].x, bpos[5].y, btn[5].width, btn[5].height), btn[5]);
                GUI.DrawTexture(new Rect(bpos[6].x, bpos[6].y, btn[6].width, btn[6].height), btn[6]);

                GUI.DrawTexture(new Rect(bpos[10].x, bpos[10].y, btn[9].width, btn[9].height), btn[9]);
                GUI.DrawTexture(new Rect(bpos[11].x, bpos[11].y, btn[10].width, btn[10].height), btn[10]);
            }

            // jumpstg[0] is the menu type, 1 + 2 × the number of choices; choice n shows label
            // jumpstg[2n] and jumps to jumpstg[2n-1], so "7" means three choices.
            if (wait_select)
            {

                if (jumpstg[0] == "15")
                {
                    GUI.DrawTexture(new Rect(Selpos[0].x, Selpos[0].y, s2d[0].width, s2d[0].height), s2d[0]);
                }
                else
                {
                    GUI.DrawTexture(new Rect(pos[2].x, pos[2].y, t2d[2].width, t2d[2].height), t2d[2]);
                }


                // Two rows: x = window x + 10, width = window width - 20, tops at +80 and +130.
                if (jumpstg[0] == "5")
                {
                    if (GUI.Button(new Rect(pos[2].x + sel_margin2[0], pos[2].y + sel_margin2[3], t2d[2].width - sel_margin2[1], 30), new GUIContent(jumpstg[2], "11"), selectstyle[0]))
                    {
                        if (Input.GetMouseButtonUp(0))
                        {
                            clickbutton = true;
                            Debug.Log("Clicked the button with text");
                            wait_select = false;
                            stop_scenario = false;

                            LoadScenarioScript.SenarioJump(jumpstg[1]);
                            CallClick();
                        }
                    }
                    if (GUI.Button(new Rect(pos[2].x + sel_margin2[0], pos[2].y + sel_margin2[4], t2d[2].width - sel_margin2[1], 30), new GUIContent(jumpstg[4], "12"), selectstyle[1]))
                    {
                        if (Input.GetMouseButtonUp(0))
                        {
                            clickbutton = true;
                            Debug.Log("Clicked the button with text");
                            wait_select = false;
                            stop_scenario = false;

                            LoadScenarioScript.SenarioJump(jumpstg[3]);
                            CallClick();
                        }
                    }
                }
                // Three rows with the same x and width, tops at +60, +110 and +160.
                if (jumpstg[0] == "7")
                {
                    if (GUI.Button(new Rect(pos[2].x + sel_margin3[0], pos[2].y + sel_margin3[3], t2d[2].width - sel_margin3[1], 30), new GUIContent(jumpstg[2], "11"), selectstyle[0]))
                    {
                        if (Input.GetMouseButtonUp(0))
                        {
                            clickbutton = true;
                            Debug.Log("Clicked the button with text");
                            wait_select = false;
                            stop_scenario = false;

                            LoadScenarioScript.SenarioJump(jumpstg[1]);
                            CallClick();
                        }
                    }
                    if (GUI.Button(new Rect(pos[2].x + sel_margin3[0], pos[2].y + sel_margin3[4], t2d[2].width - sel_margin3[1], 30), new GUIContent(jumpstg[4], "12"), selectstyle[1]))
                    {
                        if (Input.GetMouseButtonUp(0))
                        {
                            clickbutton = true;
                            Debug.Log("Clicked the button with text");
                            wait_select = false;
                            stop_scenario = false;

                            LoadScenarioScript.SenarioJump(jumpstg[3]);
                            CallClick();
                        }
                    }
                    if (GUI.Button(new Rect(pos[2].x + sel_margin3[0], pos[2].y + sel_margin3[5], t2d[2].width - sel_margin3[1], 30), new GUIContent(jumpstg[6], "13"), selectstyle[2]))
                    {
                        if (Input.GetMouseButtonUp(0))
                        {
                            clickbutton = true;
                            Debug.Log("Clicked the button with text");
                            wait_select = false;
                            stop_scenario = false;

                            LoadScenarioScript.SenarioJump(jumpstg[5]);
                            CallClick();
                        }
                    }
                }
                // Four rows with the same x and width, tops at +30, +70, +110 and +150.
                if (jumpstg[0] == "9")
                {
                    if (GUI.Button(new Rect(pos[2].x + sel_margin4[0], pos[2].y + sel_margin4[3], t2d[2].width - sel_margin4[1], 30), new GUIContent(jumpstg[2], "11"), selectstyle[0]))
                    {
                        if (Input.GetMouseButtonUp(0))
                        {
                            clickbutton = true;
                            Debug.Log("Clicked the button with text");
                            wait_select = false;
                            stop_scenario = false;

                            LoadScenarioScript.SenarioJump(jumpstg[1]);
                            CallClick();
                        }
                    }
                    if (GUI.Button(new Rect(pos[2].x + sel_margin4[0], pos[2].y + sel_margin4[4], t2d[2].width - sel_margin4[1], 30), new GUIContent(jumpstg[4], "12"), selectstyle[1]))
                    {
                        if (Input.GetMouseButtonUp(0))
                        {
                            clickbutton = true;
                            Debug.Log("Clicked the button with text");
                            wait_select = false;
                            stop_scenario = false;

                            LoadScenarioScript.SenarioJump(jumpstg[3]);
                            CallClick();
                        }
                    }
                    if (GUI.Button(new Rect(pos[2].x + sel_margin4[0], pos[2].y + sel_margin4[5], t2d[2].width - sel_margin4[1], 30), new GUIContent(jumpstg[6], "13"), selectstyle[2]))
                    {
                        if (Input.GetMouseButtonUp(0))
                        {
                            clickbutton = true;
                            Debug.Log("Clicked the button with text");
                            wait_select = false;
                            stop_scenario = false;

                            LoadScenarioScript.SenarioJump(jumpstg[5]);
                            CallClick();
                        }
                    }
                    if (GUI.Button(new Rect(pos[2].x + sel_margin4[0], pos[2].y + sel_margin4[6], t2d[2].width - sel_margin4[1], 30), new GUIContent(jumpstg[8], "14"), selectstyle[3]))
                    {
                        if (Input.GetMouseButtonUp(0))
                        {
                            clickbutton = true;
                            Debug.Log("Clicked the button with text");
                            wait_select = false;
                            stop_scenario = false;

                            LoadScenarioScript.SenarioJump(jumpstg[7]);
                            CallClick();
                        }
                    }

                }
                // Six choices in two columns of three: left column at +30, right at +260, both 320
                // narrower than the window, rows at +60, +110 and +160.
                if (jumpstg[0] == "13")
                {
                    if (GUI.Button(new Rect(pos[2].x + sel_margin6[0], pos[2].y + sel_margin6[3], t2d[2].width - sel_margin6[2], 30), new GUIContent(jumpstg[2], "11"), selectstyle[0]))
                    {
                        if (Input.GetMouseButtonUp(0))
                        {
                            clickbutton = true;
                            Debug.Log("Clicked the button with text");
                            wait_select = false;
                            stop_scenario = false;

                            LoadScenarioScript.SenarioJump(jumpstg[1]);
                            CallClick();
                        }
                    }
                    if (GUI.Button(new Rect(pos[2].x + sel_margin6[0], pos[2].y + sel_margin6[4], t2d[2].width - sel_margin6[2], 30), new GUIContent(jumpstg[4], "12"), selectstyle[1]))
                    {
                        if (Input.GetMouseButtonUp(0))
                        {
                            clickbutton = true;
                            Debug.Log("Clicked the button with text");
                            wait_select = false;
                            stop_scenario = false;

                            LoadScenarioScript.SenarioJump(jumpstg[3]);
                            CallClick();
                        }
                    }
                    if (GUI.Button(new Rect(pos[2].x + sel_margin6[0], pos[2].y + sel_margin6[5], t2d[2].width - sel_margin6[2], 30), new GUIContent(jumpstg[6], "13"), selectstyle[2]))
                    {
                        if (Input.GetMouseButtonUp(0))
                        {
                            clickbutton = true;
                            Debug.Log("Clicked the button with text");
                            wait_select = false;
                            stop_scenario = false;

                            LoadScenarioScript.SenarioJump(jumpstg[5]);
                            CallClick();
                        }
                    }

                    if (GUI.Button(new Rect(pos[2].x + sel_margin6[1], pos[2].y + sel_margin6[3], t2d[2].width - sel_margin6[2], 30), new GUIContent(jumpstg[8], "14"), selectstyle[3]))
                    {
                        if (Input.GetMouseButtonUp(0))
                        {
                            clickbutton = true;
                            Debug.Log("Clicked the button with text");
                            wait_select = false;
                            stop_scenario = false;

                            LoadScenarioScript.SenarioJump(jumpstg[7]);
                            CallClick();
                        }
                    }
                    if (GUI.Button(new Rect(pos[2].x + sel_margin6[1], pos[2].y + sel_margin6[4], t2d[2].width - sel_margin6[2], 30), new GUIContent(jumpstg[10], "15"), selectstyle[4]))
                    {
                        if (Input.GetMouseButtonUp(0))
                        {
                            clickbutton = true;
                            Debug.Log("Clicked the button with text");
                            wait_select = false;
                            stop_scenario = false;

                            LoadScenarioScript.SenarioJump(jumpstg[9]);
                            CallClick();
                        }
                    }
                    if (GUI.Button(new Rect(pos[2].x + sel_margin6[1], pos[2].y + sel_margin6[5], t2d[2].width - sel_margin6[2], 30), new GUIContent(jumpstg[12], "16"), selectstyle[5]))
                    {
                        if (Input.GetMouseButtonUp(0))
                        {
                            clickbutton = true;
                            Debug.Log("Clicked the button with text");
                            wait_select = false;
                            stop_scenario = false;

                            LoadScenarioScript.SenarioJump(jumpstg[11]);
                            CallClick();
                        }
                    }

                }
                // Seven picture buttons with tooltips "31" to "37"; button a jumps to jumpstg[1 +
                // 2a].
                if (jumpstg[0] == "15")
                {

                    for (int a = 0; a < 7; a++)
                    {

                        if (GUI.Button(new Rect(Selpos[a + 1].x, Selpos[a + 1].y, s2d[a + 1].width, s2d[a + 1].height), new GUIContent(s2d[a + 1], (string.Empty + (a + 31))), selectstyle[a]))
                        {
                            if (Input.GetMouseButtonUp(0))
                            {
                                clickbutton = true;
                                Debug.Log("Clicked the button with text");
                                wait_select = false;
                                stop_scenario = false;

                                LoadScenarioScript.SenarioJump(jumpstg[1 + a * 2]);
                                CallClick();
                            }
                        }

                    }
                }

            }


        }

        // Each letterbox bar is a screen-sized black rect pushed off one edge so only the margin
        // shows: the top bar ends at winaspy, the bottom starts at height - winaspy, and the same
        // for left and right.
        if (Screen.fullScreen)
        {
            GUI.DrawTexture(new Rect(0f, winaspy- Screen.height, Screen.width, Screen.height), bgblack);
            GUI.DrawTexture(new Rect(0f, Screen.height - winaspy, Screen.width, Screen.height), bgblack);
            GUI.DrawTexture(new Rect(Screen.width - winaspx, 0f, Screen.width, Screen.height), bgblack);
            GUI.DrawTexture(new Rect(winaspx - Screen.width, 0f, Screen.width, Screen.height), bgblack);

        }


        // The black cover is drawn after the bars so it hides everything this script drew.
        if (blsw)
        {
            GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), bgblack);
        }
        HoverChack();

    }


    /// <summary>
    /// Fade to black for a background change: 3 s while Enter is held, 2 s normally, 0.1 s during
    /// skip; nothing while the oneshot sequence runs.
    /// </summary>
    public void BKon()
    {
        if (!oneshot1)
        {
            if (!show_skip) {

                if (Input.GetKey(KeyCode.Return) || Input.GetKey(KeyCode.KeypadEnter))
                { FadeInOutScript.StartAlphaFade(Color.black, false, 3f, 0.1f); }
                else { FadeInOutScript.StartAlphaFade(Color.black, false, 2f, 0.1f); }
            }
            else
            {
                FadeInOutScript.StartAlphaFade(Color.black, false, 0.1f, 0.1f);
            }
        }
    }

    /// <summary>
    /// Lifts the black cover, except during the oneshot sequence.
    /// </summary>
    public void BKout()
    {
        if (!oneshot1)
        {
            blsw = false;
        }
    }

    /// <summary>
    /// Clears the text shown in the window without touching the current line.
    /// </summary>
    public void changBGtoResetMassage()
    {
        show_message = string.Empty;
    }

    /// <summary>
    /// Sets only the first row's style to 26 px, left-aligned; opening a menu with Callselectdialog
    /// rebuilds all row styles.
    /// </summary>
    public void SelectWindow(int num, string select1, string jump1, string select2, string jump2)
    {

        // 表示する文字の大きさを決める
        selectstyle[0].fontSize = 26;
        selectstyle[0].richText = true;
        selectstyle[0].wordWrap = true;
        selectstyle[0].alignment = TextAnchor.UpperLeft;
        selectstyle[0].normal.textColor = Color.white;


    }

    /// <summary>
    /// Shows the speaker and, when MessegeColor is on, tints name and message text with the colour
    /// of the matching CharaName entry; with duplicate names the last match wins. Without a match
    /// the entry named その他 is used; with neither, the name is white and the message colour stays.
    /// </summary>
    public void ShowName(string name)
    {
        show_name_window = true;
        //随時名前を読み込ませる
        show_name = name;

        bool namecolcheck = false;
        //名前ウィンドウのフォント設定を読み込ませる
        if (QSaveQLoadScript.instanse.MessegeColor)
        {
            style[1].normal.textColor = Color.white;
            //一致を探して名前ウィンドウのフォント色を設定
            for (int iii = 0; iii < CharaName.Length; iii++)
            {
                if (name == CharaName[iii]) { style[0].normal.textColor = NameColor[iii];
                    style[1].normal.textColor = NameColor[iii]; namecolcheck = true; }
            }

            //一致しなかった場合のデータ収集
            if (!namecolcheck)
            {
                for (int iii = 0; iii < CharaName.Length; iii++)
                {
                    if ("その他" == CharaName[iii]) { style[0].normal.textColor = NameColor[iii];
                        style[1].normal.textColor = NameColor[iii]; namecolcheck = true; }
                }
            }


        }




    }
    public void ChengeActive(bool sw)
    {
    }

    /// <summary>
    /// Shows a whole line at once with each [r] turned into a line break ("a[r]b" gives two lines)
    /// and clears wait, choice, stop and skip so the next click advances.
    /// </summary>
    public void LoadScenario(string wind)
    {
        if (wind.IndexOf("[r]") != -1) {
            wind = wind.Replace("[r]", "\n");
        }
        show_message = wind;
        text = wind;
        waittime = 0f;
        show_msg_window = true;
        show_next_text = true;
        wait_select = false;
        stop_scenario = false;
        show_skip = false;

    }

    public bool TypeScene;
    public bool TutoWait;


    /// <summary>
    /// Starts the tutorial wait, in which Update hides both windows and moves on by click alone.
    /// </summary>
    public void TutoWaitsw()
    {
        TutoWait = true;
    }
    /// <summary>
    /// Freezes reading: the line counts as finished and the next click is swallowed; during the
    /// oneshot sequence stop_scenario is left as it is.
    /// </summary>
    public void stopscenario()
    {
        show_next_text = true;
        clickbutton = true;

        if (!oneshot1)
        {
            stop_scenario = true;
        }

        show_skip = false;
    }
    /// <summary>
    /// Undoes stopscenario; the line counts as unfinished so typing resumes.
    /// </summary>
    public void ResetStop()
    {
        show_next_text = false;
        clickbutton = false;

        if (!oneshot1)
        {
            stop_scenario = false;
        }
    }
    /// <summary>
    /// Covers the screen black, for callers such as fade callbacks.
    /// </summary>
    public void callbk()
    {
        blsw = true;
        Debug.Log("GetBL4");
    }

    /// <summary>
    /// Static, so the choice table outlives scene loads until Start clears it; index 0 is the menu
    /// type, then target and label pairs.
    /// </summary>
    static string[] jumpstg = new string[100];
    static int[] jumpstgRead = new int[100];

    /// <summary>
    /// Opens a menu like Callselectdialog and greys the first four rows whose entry in didselread
    /// is 1; row n checks index 2n-1.
    /// </summary>
    public void CallselectdialogDidRead(string[] arrey,int[] didselread)
    {

        Debug.Log("Length="+didselread.Length);
        show_next_text = true;
        clickbutton = true;
        wait_select = true;

        style[0].normal.textColor = didcolor;//文字色の変更

        // Both arrays are kept by reference, not copied.
        jumpstg = arrey;
        jumpstgRead = didselread;

        for (int i = 0; i < 10; i++)
        {
            selectstyle[i] = new GUIStyle();
            selectstyle[i].fontSize = 22;
            selectstyle[i].richText = true;
            selectstyle[i].wordWrap = true;
            selectstyle[i].alignment = TextAnchor.UpperCenter;
            selectstyle[i].normal.textColor = Color.white;
            if (i == 0 && jumpstgRead[1] == 1) { selectstyle[i].normal.textColor = Color.gray; }
            else if (i == 1 && jumpstgRead[3] == 1) { selectstyle[i].normal.textColor = Color.gray; }
            else if (i == 2 && jumpstgRead[5] == 1) { selectstyle[i].normal.textColor = Color.gray; }
            else if (i == 3 && jumpstgRead[7] == 1) { selectstyle[i].normal.textColor = Color.gray; }

        }

    }

    /// <summary>
    /// Opens a choice menu: marks the line finished, swallows the click in progress, restores the
    /// pre-advance text colour and resets all row styles to white.
    /// </summary>
    public void Callselectdialog(string[] arrey)
    {
        show_next_text = true;
        clickbutton = true;
        wait_select = true;

        style[0].normal.textColor = didcolor;//文字色の変更

        jumpstg = arrey;

        for (int i = 0; i < 10; i++)
        {
            selectstyle[i] = new GUIStyle();
            selectstyle[i].fontSize = 22;
            selectstyle[i].richText = true;
            selectstyle[i].wordWrap = true;
            selectstyle[i].alignment = TextAnchor.UpperCenter;
            selectstyle[i].normal.textColor = Color.white;
        }

    }

    /// <summary>
    /// Called after a choice is taken: stops voice unless VoiceOffChangePage is set, keeps the
    /// colour for the next menu, whitens the text and advances. The handlers call SenarioJump
    /// first, so the advance reads from the new position.
    /// </summary>
    public void CallClick()
    {

        if (!QSaveQLoadScript.instanse.VoiceOffChangePage) { CreateVoiceScript.instanse.StopVoice(); }

        didcolor = style[0].normal.textColor;//文字色の変更
        style[0].normal.textColor = new Color(1, 1, 1, 1);
        GoOnReading();
    }

    /// <summary>
    /// t is in milliseconds: "1500" gives 1.5 s; clickbutton swallows the click in progress.
    /// </summary>
    public void WaitTime(string t)
    {
        waittime = float.Parse(t) / 1000;
        clickbutton = true;
    }

    /// <summary>
    /// Typing step in milliseconds, also set to 80 for the indicator step; static, so all instances
    /// share it.
    /// </summary>
    static int speed = 100;

    /// <summary>
    /// Reads gamewindow lines "key = value [on] [N]": window texture names, button images (the
    /// second and third values being the hover and disabled versions) and the two font sizes.
    /// Unknown keys are skipped.
    /// </summary>
    void systemRead()
    {
        FileInfo fi = FileLoad.Filepathinfo("system", "gamewindow");

        try
        {
            // StreamReaderを作る
            using (StreamReader sr = new StreamReader(fi.OpenRead(), System.Text.Encoding.UTF8))
            {
                //最後まで繰り返す
                char[] LineFeed = new char[] { '\r', '\n' };
                system = sr.ReadToEnd().Split(LineFeed, System.StringSplitOptions.RemoveEmptyEntries);

            }
        }
        catch (FileNotFoundException)
        {
            UnityEngine.Debug.Log("ファイルが見つかりません。");
        }

        // 1行ずつ可　
        char[] WhiteSpace = new char[] { ' ', '=' };
        // Each line is split on spaces and '=', so "fontsize = 28" gives ["fontsize", "28"].
        for (int i = 0; i < system.Length; i++)
        {
            string[] b = system[i].Split(WhiteSpace, System.StringSplitOptions.RemoveEmptyEntries);

            //b[0] 前の言葉
            //b[1] 初期値
            //b[2] 選択時の値(あったらね)

            if (b[0] == "mes_win")
            {
                mes_window = b[1];
            }
            else if (b[0] == "name_win")
            {
                name_window = b[1];
            }
            else if (b[0] == "auto")
            {
                Sys_auto = b[1];
                Sys_auto_on = b[2];
            }


            else if (b[0] == "skip")
            {
                Sys_skip = b[1];
                Sys_skip_on = b[2];
            }
            else if (b[0] == "config")
            {
                Sys_config = b[1];
                Sys_config_on = b[2];
            }
            else if (b[0] == "q_save")
            {
                Sys_qsave = b[1];
                Sys_qsave_on = b[2];
                Sys_qsaveN = b[3];
            }
            else if (b[0] == "q_load")
            {
                Sys_qload = b[1];
                Sys_qload_on = b[2];
                Sys_qloadN = b[3];
            }
            else if (b[0] == "save")
            {
                Sys_save = b[1];
                Sys_save_on = b[2];
                Sys_saveN = b[3];
            }
            else if (b[0] == "load")
            {
                Sys_load = b[1];
                Sys_load_on = b[2];
                Sys_loadN = b[3];
            }
            else if (b[0] == "fontsize")
            {
                Tfontsize = int.Parse(b[1]);
            }
            else if (b[0] == "namesize")
            {
                Nfontsize = int.Parse(b[1]);
            }
        }


    }

}
