using UnityEngine;

/// <summary>
/// Plays the game's clips through this object's AudioSource while the saved sound setting is on.
/// </summary>
public class AudioController : MonoBehaviour {

    public static AudioController instance = null;

    // One clip per tile in a drag, in selection order.
    public AudioClip[] clipsTileSelect;
    public AudioClip clipSuccess;
    public AudioClip clipGameWin;
    public AudioClip clipGameOver;

    AudioSource audioSource;

    void Awake()
    {
        instance = this;
        audioSource = GetComponent<AudioSource>();
    }

    public void PlayClip(int index)
    {
        Play(clipsTileSelect[index]);
    }

    public void PlaySUccessClip()
    {
        Play(clipSuccess);
    }

    public void PlayGameWinClip()
    {
        Play(clipGameWin);
    }

    public void PlayGameOverClip()
    {
        Play(clipGameOver);
    }

    void Play(AudioClip clip)
    {
        if (PlayerPrefsX.GetBool(GameKeys.kPrefSoundOn))
        {
            audioSource.PlayOneShot(clip);
        }
    }
}
