using UnityEngine;

/// <summary>
/// The backlog over the message window: the latest log entries, the wheel scrolls through older ones
/// and a right click closes it. While show_flag is true the message window takes no input.
/// </summary>
public class CreateScrollViewGUIScript : MonoBehaviour
{
    public static CreateScrollViewGUIScript instanse;
    public static bool show_flag;

    /// <summary>
    /// Entries shown at once.
    /// </summary>
    int lines = 8;
    /// <summary>
    /// How many entries the view is scrolled back from the latest.
    /// </summary>
    int back;
    GUIStyle style = new GUIStyle();

    void Awake()
    {
        instanse = this;
        style.fontSize = 22;
        style.wordWrap = true;
        style.normal.textColor = Color.white;
    }

    public void CallScroll()
    {
        show_flag = true;
        back = 0;
    }

    void Update()
    {
        if (!show_flag) { return; }

        // Wheel up goes back to older entries, wheel down forward again.
        float scroll = Input.GetAxis("Mouse ScrollWheel");
        if (scroll > 0 && back < LoadScenarioScript.log_num - lines) { back++; }
        if (scroll < 0 && back > 0) { back--; }
        if (Input.GetMouseButtonDown(1)) { show_flag = false; }
    }

    void OnGUI()
    {
        if (!show_flag) { return; }

        for (int i = 0; i < lines; i++)
        {
            int n = LoadScenarioScript.log_num - lines - back + i;
            if (n >= 0) { GUI.Label(new Rect(100, 40 + i * 80, Screen.width - 200, 80), LoadScenarioScript.logs[n], style); }
        }
    }
}
