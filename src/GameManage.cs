/*
 * Central game event hub reached through the static instance: managers subscribe to its events and
 * callers raise them through the matching public methods. InitializeRound alone uses
 * null-conditional invocation. The other methods invoke their events directly, so each needs at
 * least one subscriber before it is called.
 */
using System;
using TMPro;
using UnityEngine;

public class GameManage : MonoBehaviour
{
    public static GameManage instance { get; private set; }

    private void Awake()
    {
        instance = this;
    }

    #region EventSystem Delegate/Event

    public event Action EventInitializeRound;

    public event Action EventEndRound;

    public event Action EventInitialSpawn;

    public event Action EventSpawnShip;

    public event Action EventAddScore;

    public event Action EventSubtractScore;

    public event Action EventTimeRunningOut;

    public event Action EventPlayerJoined;
    #endregion 

    #region EventSystem Methods
    public void InitializeRound()
    {
        // Round-start subscribers, such as movement activation, run before the initial-spawn
        // subscribers place ships.
        EventInitializeRound?.Invoke();
        EventInitialSpawn?.Invoke();
    }

    public void EndRound()
    {
        EventEndRound.Invoke();
    }

    public void SpawnShip()
    {
        EventSpawnShip.Invoke();
    }

    public void AddScore()
    {
        EventAddScore.Invoke();
    }

    public void SubtractScore()
    {
        EventSubtractScore.Invoke();
    }

    public void TimeRunningOut()
    {
        EventTimeRunningOut.Invoke();
    }

    public void PlayerJoined()
    {
        EventPlayerJoined.Invoke();
    }
    #endregion
}
