using UnityEngine;

/// <summary>
/// The full-screen fade panel on the main camera, drawn in OnGUI over everything. FadeInOutScript
/// starts a fade and Update runs it.
/// </summary>
public class FadeCamera : SingletonMonoBehaviour<FadeCamera>
{
    /// <summary>
    /// Colour of the panel; its alpha is how far the panel covers the screen now.
    /// </summary>
    public Color panelcolor = new Color(0f, 0f, 0f, 0f);
    /// <summary>
    /// True from the start of a fade, its delay included, until its end.
    /// </summary>
    public bool fading;
    public bool fadein;
    public float fadetime;
    public float delay;
    public float fadecount;
    /// <summary>
    /// Runs once when the fade ends.
    /// </summary>
    public System.Action onEnd;
    Texture2D panel;

    void Awake()
    {
        panel = new Texture2D(1, 1);
        panel.name = "fade";
        panel.SetPixel(0, 0, Color.white);
        panel.Apply();
    }

    void Update()
    {
        if (!fading) { return; }
        if (delay > 0)
        {
            delay -= Time.deltaTime;
            return;
        }

        fadecount += Time.deltaTime;
        float rate = fadetime > 0 ? System.Math.Min(fadecount / fadetime, 1f) : 1f;
        panelcolor.a = fadein ? 1f - rate : rate;
        if (rate == 1f)
        {
            fading = false;
            System.Action end = onEnd;
            onEnd = null;
            if (end != null) { end(); }
        }
    }

    /// <summary>
    /// The panel clear at once and any fade stopped.
    /// </summary>
    public void ResetPanel()
    {
        panelcolor.a = 0f;
        fading = false;
        onEnd = null;
    }

    void OnGUI()
    {
        GUI.depth = -1;
        if (panelcolor.a > 0f)
        {
            GUI.color = panelcolor;
            GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), panel);
            GUI.color = Color.white;
        }
    }
}
