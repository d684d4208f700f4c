using UnityEngine;

/// <summary>
/// Plays the runner's sounds by clip name through the AudioSource beside it.
/// </summary>
public class AudiosManager : MonoBehaviour
{
    public static AudiosManager instance;
    public AudioClip[] clips;

    void Awake()
    {
        instance = this;
    }

    public void PlayingSound(string name)
    {
        foreach (AudioClip clip in clips)
        {
            if (clip.name == name)
            {
                GetComponent<AudioSource>().PlayOneShot(clip);
            }
        }
    }
}
