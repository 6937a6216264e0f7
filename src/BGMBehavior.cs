using UnityEngine;

/// <summary>
/// Attach to most singleton in scene that's always active
/// (in case the stage becomes a scene)
/// START OF NORMAL MUSIC PLAYED AT THE START OF EVERY ROUND
/// </summary>
public class BGMBehavior : MonoBehaviour
{
    /// <summary>
    /// BGM clip
    /// </summary>
    [SerializeField] private AudioClip _bgmMain;

    /// <summary>
    /// the other warehouse background track
    /// </summary>
    [SerializeField] private AudioClip _bgmFast;

    /// <summary>
    /// component reference
    /// </summary>
    private AudioSource _audioData;

    private void Start()
    {
        _audioData = GetComponent<AudioSource>();
        GameManage.instance.EventInitializeRound += PlayNormalBGM;
        GameManage.instance.EventTimeRunningOut += PlayQuickBGM;
    }

    /// <summary>
    /// Plays bgmMain clip
    /// </summary>
    public void PlayNormalBGM()
    {
        _audioData.clip = _bgmMain;
        _audioData.Play();
    }

    /// <summary>
    /// Plays bgmFast clip
    /// </summary>
    public void PlayQuickBGM()
    {
        _audioData.clip = _bgmFast;
        _audioData.Play();
    }
}
