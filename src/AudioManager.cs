/*
 * Plays short sound effects through one AudioSource, fetched from the same GameObject in Start.
 * Each public method assigns a clip and calls Play, which restarts playback, so a new sound cuts
 * off the one still playing. Other scripts reach it through the static instance set in Awake.
 */
using System;
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    [Header("Tinkering SFX")]
    [SerializeField]
    private AudioClip[] _tinker = new AudioClip[5];

    [SerializeField]
    private AudioClip _pip;
    [Header("Timer SFX")]
    [SerializeField]
    private AudioClip _bellRing;
    [SerializeField]
    private AudioClip _buzzer;
    [SerializeField]
    private AudioClip _countDownBeep;

    [Header("Misc SFX")]
    [SerializeField]
    private AudioClip _error;

    private AudioSource _audioData;

    /// <summary>
    /// Assigned in Awake; if several AudioManagers exist, the one whose Awake runs last is kept.
    /// </summary>
    public static AudioManager instance { get; private set; }

    private void Awake()
    {
        instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        _audioData = GetComponent<AudioSource>();
    }

    public void BellRing()
    {
        _audioData.clip = _bellRing;
        _audioData.Play();
    }

    public void Tinker()
    {
        // Random.Range with int arguments excludes the upper bound, so the index is 0 to 4, one
        // per slot of _tinker; Drill below always uses slot 0.
        int tinkerIndex = UnityEngine.Random.Range(0, 5);
        _audioData.clip = _tinker[tinkerIndex];
        _audioData.Play();
    }
    public void Drill()
    {
        _audioData.clip = _tinker[0];
        _audioData.Play();
    }

    public void TimerBeep()
    {
        _audioData.clip = _countDownBeep;
        _audioData.Play();
    }

    public void Buzzer()
    {
        _audioData.clip = _buzzer;
        _audioData.Play();
    }

    public void Pip()
    {
        _audioData.clip = _pip;
        _audioData.Play();
    }

    public void ErrorSound()
    {
        _audioData.clip = _error;
        _audioData.Play();
    }
}
