using UnityEngine;

/// <summary>
/// Voices of the scenario, "voice/NAME", on their own AudioSource.
/// </summary>
public class CreateVoiceScript : MonoBehaviour
{
    public static CreateVoiceScript instanse;

    /// <summary>
    /// The voice source, set in the scene.
    /// </summary>
    public AudioSource audiosource;

    void Awake()
    {
        instanse = this;
    }

    public void LoadVoice(string name)
    {
        audiosource.clip = Resources.Load<AudioClip>("voice/" + name);
        audiosource.Play();
    }

    public void StopVoice()
    {
        audiosource.Stop();
    }

    public bool VoicePlayNow()
    {
        return audiosource.isPlaying;
    }

    public void ChackVoiceVol(float vol)
    {
        audiosource.volume = vol;
    }

    /// <summary>
    /// The last voice again.
    /// </summary>
    public void RePlayVoice()
    {
        audiosource.Play();
    }
}
