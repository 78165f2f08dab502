using UnityEngine;

/// <summary>
/// The "return to the title?" dialog that Escape opens. Yes fades out and asks for the title, No
/// closes it and gives the message window its input back.
/// </summary>
public class InformationScript : MonoBehaviour
{
    public static InformationScript instanse;

    bool dialog;
    GUIStyle style = new GUIStyle();

    void Awake()
    {
        instanse = this;
        style.fontSize = 24;
        style.alignment = TextAnchor.MiddleCenter;
        style.normal.textColor = Color.white;
    }

    public void LogBaclTitleMain()
    {
        dialog = true;
    }

    void OnGUI()
    {
        if (!dialog) { return; }

        float x = Screen.width / 2;
        float y = Screen.height / 2;
        GUI.Label(new Rect(x - 200, y - 60, 400, 40), "タイトルに戻りますか？", style);
        if (GUI.Button(new Rect(x - 160, y, 120, 40), new GUIContent("はい", string.Empty), style))
        {
            dialog = false;
            FadeInOutScript.StartAlphaFade(Color.black, false, 0.5f, 0.1f, () => { Application.LoadLevel("GameTitle"); });
        }
        if (GUI.Button(new Rect(x + 40, y, 120, 40), new GUIContent("いいえ", string.Empty), style))
        {
            dialog = false;
            CreateMessageWindowGUIScript.instanse.DiaReset();
        }
    }
}
