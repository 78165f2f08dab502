using UnityEngine;

/// <summary>
/// The background on this object's SpriteRenderer. A change fades to black through the message
/// window, puts the new texture up and fades back in; chenge_bg_prosses is 1 while it runs.
/// </summary>
public class Sprite2DBGImageScript : MonoBehaviour
{
    public static Sprite2DBGImageScript instanse;
    public static int chenge_bg_prosses;

    /// <summary>
    /// Name of the background put up last, "empty" before the first.
    /// </summary>
    public string bgname = "empty";
    /// <summary>
    /// Texture waiting for the fade to black; null when no change is pending.
    /// </summary>
    Texture2D nextbg;

    void Awake()
    {
        instanse = this;
    }

    /// <summary>
    /// Starts a change to bgimage/name: the window fades to black and its message clears.
    /// </summary>
    public void ChengeBGStart(string name)
    {
        bgname = name;
        nextbg = FileLoad.LoadTexture2D("bgimage", name);
        chenge_bg_prosses = 1;
        CreateMessageWindowGUIScript.instanse.BKon();
        CreateMessageWindowGUIScript.instanse.changBGtoResetMassage();
    }

    void Update()
    {
        // Once the screen is black the new background goes up and the screen fades in.
        if (nextbg != null && !SingletonMonoBehaviour<FadeCamera>.Instance.fading)
        {
            PutBG();
            FadeInOutScript.StartAlphaFade(Color.black, true, 1f, 0.1f);
        }
    }

    /// <summary>
    /// A change still pending is finished at once, with no fade.
    /// </summary>
    public void QChengeBGStart()
    {
        if (nextbg != null)
        {
            PutBG();
            SingletonMonoBehaviour<FadeCamera>.Instance.ResetPanel();
        }
    }

    void PutBG()
    {
        GetComponent<SpriteRenderer>().sprite = Sprite.Create(nextbg, new Rect(0, 0, nextbg.width, nextbg.height), new Vector2(0.5f, 0.5f), 1f);
        nextbg = null;
        chenge_bg_prosses = 0;
        CreateMessageWindowGUIScript.instanse.BKout();
    }
}
