/*
 * Event hub for UI updates reached through the static instance. Callers pass item, ship and reset
 * data to the public methods, and each method raises the matching event with the same arguments
 * for subscribed UI components. The events are invoked directly rather than null-conditionally, so
 * each needs at least one subscriber before its method is called. The string arguments, a player
 * tag or spawn-point name, let subscribers tell which player's or spawn point's UI the call is
 * for.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class UIManger : MonoBehaviour
{
    public static UIManger instance { get; private set; }

    private void Awake()
    {
        instance = this;
    }

    #region Delegate Event
    public event Action<string, string> EventPlayerItemGet;

    public event Action<Sprite, int, string> EventShipUIItem;

    public event Action<Sprite, string> EventShipUIIcon;

    public event Action<string> EventResetUI;

    public event Action<string> EventResetShipUI;

    public event Action<string, int> EventFixItemUI;
    #endregion

    #region Delegate Methods
    public void ItemGet(string item, string player)
    {
        EventPlayerItemGet(item, player);
    }

    public void SetShipItem(Sprite sprite, int number, string spawnPoint)
    {
        EventShipUIItem(sprite, number, spawnPoint);
    }

    public void SetShipIcon(Sprite sprite, string spawnPoint)
    {
        EventShipUIIcon(sprite, spawnPoint);
    }

    public void ResetUI(string playerTag)
    {
        EventResetUI(playerTag);
    }

    public void ResetShipUI(string spawnPoint)
    {
        EventResetShipUI(spawnPoint);
    }

    public void FixItemUI(string spawnPoint, int number)
    {
        EventFixItemUI(spawnPoint, number);
    }
    #endregion
}
