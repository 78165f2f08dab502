using UnityEngine;

/// <summary>
/// Background music on its own AudioSource. While low_switch is on (a voice plays) the volume is
/// halved.
/// </summary>
public class CreateSoundScript : MonoBehaviour
{
    public static CreateSoundScript instanse;

    /// <summary>
    /// The BGM source, set in the scene.
    /// </summary>
    public AudioSource audiosource;
    public bool low_switch;
    float bgmvol = 1f;

    void Awake()
    {
        instanse = this;
    }

    void Update()
    {
        audiosource.volume = low_switch ? bgmvol / 2 : bgmvol;
    }

    public void StopSound()
    {
        audiosource.Stop();
    }

    public void ChackBGMVol(float vol)
    {
        bgmvol = vol;
    }
}
