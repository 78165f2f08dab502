using UnityEngine;

/// <summary>
/// Fades of the whole screen, run by the scene's FadeCamera.
/// </summary>
public static class FadeInOutScript
{
    /// <summary>
    /// After delay seconds the panel goes from color to clear (fade in) or from clear to color (fade
    /// out) over fadeTime seconds; then onEnd runs once.
    /// </summary>
    public static void StartAlphaFade(Color color, bool isFadeIn, float fadeTime, float delay, System.Action onEnd = null)
    {
        FadeCamera fade = SingletonMonoBehaviour<FadeCamera>.Instance;
        fade.panelcolor = new Color(color.r, color.g, color.b, isFadeIn ? 1f : 0f);
        fade.fadein = isFadeIn;
        fade.fadetime = fadeTime;
        fade.delay = delay;
        fade.fadecount = 0f;
        fade.onEnd = onEnd;
        fade.fading = true;
    }
}
