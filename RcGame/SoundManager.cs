using UnityEngine;

/// <summary>
/// Plays the game's clips by id through the AudioSource on its object; an id is the clip's index
/// in _clips.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class SoundManager : MonoBehaviour
{
    public const int SOUND_UI_NEXT1 = 0;
    public const int SOUND_UI_BACK2 = 1;
    public const int SOUND_UI_STAR1 = 2;
    public const int SOUND_UI_STAR2 = 3;
    public const int SOUND_UI_STAR3 = 4;

    [SerializeField]
    private AudioClip[] _clips;

    private AudioSource _audioSource;

    private static SoundManager _instance;

    public static SoundManager Instance
    {
        get
        {
            return _instance;
        }
    }

    private void Awake()
    {
        _instance = this;
        _audioSource = GetComponent<AudioSource>();
    }

    public void PlayAudioById(int id, bool loop = false)
    {
        _audioSource.clip = _clips[id];
        _audioSource.loop = loop;
        _audioSource.Play();
    }
}
