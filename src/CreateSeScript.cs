using UnityEngine;

/// <summary>
/// Sound effects, "se/NAME", on their own AudioSource.
/// </summary>
public class CreateSeScript : MonoBehaviour
{
    public static CreateSeScript instanse;

    /// <summary>
    /// The sound effect source, set in the scene.
    /// </summary>
    public AudioSource audiosource;

    void Awake()
    {
        instanse = this;
    }

    public void LoadSE(string name)
    {
        audiosource.clip = Resources.Load<AudioClip>("se/" + name);
        audiosource.Play();
    }

    public void ChackSEVol(float vol)
    {
        audiosource.volume = vol;
    }
}
